/*
 * Positions the visible child controls of a container either in a row, centred vertically, or in a
 * column, centred horizontally. A resize handler does all the layout, and Refresh also runs it.
 * Each pass walks the Controls collection in order and places each visible control using the
 * alignment, orientation and gap fields as they stand at that moment. Changing a property has no
 * visible effect until the next resize or Refresh.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace AlteRix.PTMUI
{
	/// <summary>
	/// Container which lays out its child controls in a row or a column.
	/// </summary>
	[Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public class UIButtonBar : System.Windows.Forms.UserControl
    {
		private System.ComponentModel.Container components;

        private int m_nOffSetH = 8;		//distance padding
        private int m_nOffSetV = 5;
		private HorizontalAlignment m_buttonAlignment = HorizontalAlignment.Left;
		private Boolean m_isHorizontalOrientation = true;

		public UIButtonBar()
		{
			this.InitializeComponent();
			this.m_nOffSetH = 8;		//distance padding
			this.m_nOffSetV = 5;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            this.Name = "UIButtonBar";
            this.Size = new System.Drawing.Size(158, 60);
            this.Resize += new System.EventHandler(this.UIButtonBar_Resize);
            this.Load += new System.EventHandler(this.UIButtonBar_Load);
        }

        private void UIButtonBar_Load(object sender, System.EventArgs e)
        {
            // Load overwrites any ControlsHorizAlignment value set before the control loaded, so
            // every bar starts right-aligned.
            this.m_buttonAlignment = System.Windows.Forms.HorizontalAlignment.Right;
        }

        #region EVENTS
		[Browsable(true)]
        public HorizontalAlignment ControlsHorizAlignment
		{
			get
			{
				return this.m_buttonAlignment;
			}
			set
			{
				this.m_buttonAlignment = value;
			}
		}

		[Browsable(true)]
		public Boolean ControlsAreHoriznontal
		{
			get
			{
				return this.m_isHorizontalOrientation;
			}
			set
			{
				this.m_isHorizontalOrientation = value;
			}
		}

        public override void Refresh()
        {
            // Runs the layout pass directly, without calling the base Refresh. The handler ignores
            // its sender and arguments, so nulls are fine.
            this.UIButtonBar_Resize(null, null);
        }
        
        /// <summary>
        /// 10.08.2007
        /// </summary>
        private void UIButtonBar_Resize(object sender, EventArgs e)
        {
            // nOffSetX walks leftward from the right edge for right alignment. nOffSetY is the
            // forward cursor shared by left-aligned rows and by columns.
            int nOffSetX = this.Width;
            int nOffSetY = 0;
            foreach ( Control childControl in this.Controls ) 
            {
                if ( childControl.Visible )
                {
                    if ( m_isHorizontalOrientation ) 
                    {
                        // Vertical centring uses the full height, and the top padding is then
                        // added on top of it.
                        childControl.Top = (this.Height - childControl.Height) / 2 + this.DockPadding.Top;
                        if ( this.m_buttonAlignment == HorizontalAlignment.Right )
                        {
                            // For example, width 158, no padding and an 8-pixel gap: a 50-wide
                            // first child lands at 108 and the cursor moves to 100; a 40-wide
                            // second child lands at 60. The first control in Controls therefore
                            // ends up rightmost.
                            nOffSetX -= childControl.Width + this.DockPadding.Right;
                            childControl.Left = nOffSetX;
                            nOffSetX -= this.m_nOffSetH;
                        }
                        if ( this.m_buttonAlignment == HorizontalAlignment.Left )
                        {
                            // Left alignment places each control, then moves forward by its width
                            // plus the gap, so the first control starts at the left edge.
                            childControl.Left = nOffSetY + this.DockPadding.Left;
                            nOffSetY += childControl.Width + this.m_nOffSetH;
                        }
                    }
                    else 
                    {
                        // Column mode centres each control horizontally without padding and stacks
                        // controls downward by height plus the vertical gap.
                        childControl.Left = (this.Width - childControl.Width) / 2;
                        childControl.Top = nOffSetY + this.DockPadding.Top;
                        nOffSetY += childControl.Height + this.m_nOffSetV;
                    }
                }
            }
        }

		public int PaddingOffsetHorizontal
		{
			get
			{
                return m_nOffSetH;
			}
			set
			{
                m_nOffSetH = value;
			}
		}


		public int PaddingOffsetVertical
		{
			get
			{
                return m_nOffSetV;
			}
            set
            {
                m_nOffSetV = value;
            }
		}
		#endregion
	}
}
