/*
 * A user control that draws a one-pixel border rectangle in BorderColor around its edge, and can
 * host child controls in the designer through ParentControlDesigner. The Paint and Resize handlers
 * are attached in Load, so the border is drawn only once the control has loaded. Resizes and
 * scroll messages invalidate the control so the border is redrawn.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace AlteRix.PTMUI
{
	[Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public class UIPanel : System.Windows.Forms.UserControl
	{
		private const int SBM_SETSCROLLINFO = 0xE9;
		private const int WM_HSCROLL = 0x0115;
		private const int WM_VSCROLL = 0x0114;
		private System.ComponentModel.Container components=null;
		private Color	m_Color=PTMGUIColors.COLOR_PANEL_BORDER;
		public UIPanel()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.Name="UIPanel";
			this.Size=new System.Drawing.Size(60,57);
			this.Load += new EventHandler(UIPanel_Load);
		}
		[Browsable(true)] 
		public Color BorderColor
		{
			get{return m_Color;}
			set{m_Color=value;}
		}
		private void UIPanel_Load(object sender, EventArgs e)
		{
			this.Paint += new PaintEventHandler(UIPanel_Paint);
			this.Resize += new EventHandler(UIPanel_Resize);
		}

		private void UIPanel_Resize(object sender, EventArgs e)
		{
			this.Invalidate(false);
		}

		private void UIPanel_Paint(object sender, PaintEventArgs e)
		{
			Pen pen=new Pen(m_Color,1);
			// The minus one keeps the right and bottom lines inside the client area: a 60x57
			// control gets a rectangle from (0,0) to (59,56).
			e.Graphics.DrawRectangle(pen,0,0,this.Width-1,this.Height-1);
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc (ref m);

			// Passing false invalidates only this control, not its children.
			if (m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL || m.Msg == SBM_SETSCROLLINFO)
			{
				this.Invalidate(false);
			}
		}
	}
}
