/*
 * Draws a captioned frame: a child label carries the caption, and a one-pixel rectangle in
 * BorderColor is painted below the label's vertical middle, so the caption sits on the top edge.
 * The paint, resize and back-colour handlers are attached only when the control loads. Resizing
 * and scroll messages invalidate the control so the border is redrawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace AlteRix.PTMUI
{
	/// <summary>
	/// Captioned frame with a coloured border.
	/// </summary>
	[Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public class UIGroupBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Read by the paint handler on every paint; setting BorderColor does not invalidate, so a
		/// new colour shows at the next repaint.
		/// </summary>
		private Color m_Color = PTMGUIColors.COLOR_PANEL_BORDER;

		const int SBM_SETSCROLLINFO = 233;
		const int WM_HSCROLL = 277;
		const int WM_VSCROLL = 276;
		
		public UIGroupBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			this.Controls.Add(this.label1);
			this.Name = "UIGroupBox";
			this.Size = new System.Drawing.Size(79, 78);
			this.Load += new System.EventHandler(this.UIGroupBox_Load);
			this.ResumeLayout(false);

		}
		#endregion

		[Browsable(true)]
		public Color BorderColor {
			get {
				return m_Color;
			}
			set {
				m_Color = value;
			}
		}

		/// <summary>
		/// The caption is held by the child label, so Text reads and writes that label rather than
		/// the control's own text.
		/// </summary>
		[Browsable(true)]
		public override string Text {
			get {
				return label1.Text;
			}
			set {
				label1.Text = value;
			}
		}
		
		/// <summary>
		/// Moves the caption onto the top edge and wires the handlers, so no custom border is drawn
		/// before the control has loaded.
		/// </summary>
		private void UIGroupBox_Load(object sender, System.EventArgs e)
		{
			this.label1.Top = 0;
			this.label1.Left = 5;
			this.Resize += new System.EventHandler(this.UIGroupBox_Resize);
			this.Paint += new PaintEventHandler(this.UIGroupBox_Paint);
			this.BackColorChanged += new System.EventHandler(this.UIGroupBox_BackColorChanged);
		}

		private void UIGroupBox_Resize(object sender, System.EventArgs e)
		{
			//in case of maximized form
			this.Invalidate(false);
		}

		private void UIGroupBox_Paint(object sender, PaintEventArgs e) {
			Pen p = new Pen(m_Color, 1);
			// A 16-pixel label gives pos 7, so the frame spans y 7 to Height-1; the -1 on width
			// and height keeps the right and bottom edges inside the control.
			int pos = label1.Height/2 - 1; 
			e.Graphics.DrawRectangle(p, 0, pos, this.Width - 1, this.Height - pos - 1);
		}

		private void UIGroupBox_BackColorChanged(object sender, System.EventArgs e)
		{
			// The label covers part of the border line, so its background follows the control's to
			// blend in.
			this.label1.BackColor = this.BackColor;
		}

		protected override void WndProc(ref Message m) {
			// The base handles the scroll message first; invalidating afterwards redraws the
			// border at its fixed place.
			base.WndProc (ref m );
			if (m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL || m.Msg == SBM_SETSCROLLINFO)
				this.Invalidate(false);
		}

	}
}
