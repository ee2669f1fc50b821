/*
 * Presents a row of check buttons as tabs. ToolbarItemAddRange creates one DevExpress button per
 * tag, with caption and optional 16-pixel image looked up through PTMGUIDecorator. A click presses
 * only the buttons whose tag matches, then raises TabPageEvent with that tag. The control's height
 * follows the toolbar's dock control. Loading also restyles the shared default bar controller. The
 * second namespace defines an Office 2003-based paint style whose colour table overrides six bar
 * colours.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.LookAndFeel;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsEvents;
using AlteRix.PTMUI.PTMUITabPageStyle;

namespace AlteRix.PTMUI
{
	/// <summary>
	/// Toolbar of check buttons that behaves like a row of tabs.
	/// </summary>
	public class UITabPage : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Buttons in the order they were added; every lookup walks this list and compares each
		/// button's Tag as a string.
		/// </summary>
		private ArrayList m_arrButtons = new ArrayList();
		private BarDockControl barDockControlTop = new BarDockControl();
		public event PTMEClickEventHandler TabPageEvent;

		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.Bar bar1;
		/// <summary>
		/// Last tag passed to SelectTab, kept even when no button carries it.
		/// </summary>
		private string m_selectedTab = "";

		private System.ComponentModel.Container components = null;

		public UITabPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			barManager1 = new BarManager();
			bar1 = new Bar();
			barManager1.BeginInit();
			barDockControlTop = new BarDockControl();
			// 
			// barManager1
			// 
			barManager1.Bars.AddRange(new Bar[] {bar1});
			barManager1.DockControls.Add(barDockControlTop);
			// Docks the bar inside this control and blocks customizing or moving it, so the
			// buttons stay a fixed row of tabs.
			barManager1.Form = this;
			barManager1.AllowCustomization = false;
			barManager1.AllowMoveBarOnToolbar = false;
			barManager1.AllowQuickCustomization = false;
			// 
			// bar1
			// 
			bar1.DockCol = 0;
			bar1.DockRow = 0;
			bar1.DockStyle = BarDockStyle.Top;
			bar1.OptionsBar.UseWholeRow = false;
			barManager1.EndInit();
			this.Controls.Add(barDockControlTop);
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
			this.Name = "UITabPage";
			this.Size = new System.Drawing.Size(186, 29);
			
			this.Load += new System.EventHandler(this.UITabPages_Load);
		}
		#endregion

		private void UITabPages_Load(object sender, System.EventArgs e)
		{
			//
			// BarManager Controler Appearance set
			//
			BarAndDockingController.Default.PaintStyleName = "OfficeXP";
			// These settings go to BarAndDockingController.Default, so any bar manager on that
			// default controller picks them up, not just this one.
			BarAndDockingController.Default.LookAndFeel.Style = LookAndFeelStyle.Office2003;
			BarAndDockingController.Default.AppearancesBar.Bar.BackColor = PTMGUIColors.COLOR_FORM_BACK;
			BarAndDockingController.Default.AppearancesBar.Bar.Options.UseBackColor = true;
			// for submenus
			BarAndDockingController.Default.PropertiesBar.SubmenuHasShadow = false;
			//
			// Bar color set
			//
			bar1.Appearance.Options.UseBackColor = true;
			bar1.OptionsBar.DrawDragBorder = false;
			// Overrides the false set in the constructor, so from load on the bar takes its whole
			// dock row.
			bar1.OptionsBar.UseWholeRow = true;
			bar1.OptionsBar.DisableClose = true;
			barDockControlTop.Appearance.Options.UseBackColor = true;
			//
			// DockControl setting
			//
			barDockControlTop.Height = 20;
			// Registered after the dock height is set to 20, so later resizes pin this control to
			// 20 pixels.
			this.Resize += new System.EventHandler(this.UserControl1_Resize);
		}

		[Browsable(true)]
		public Color ToolbarItemForeColor {
			get {
				return bar1.Appearance.ForeColor;
			}
			set {
				bar1.Appearance.ForeColor = value;
			}
		}

		[Browsable(true)]
		public Color ToolbarItemBorderColor {
			get {
				// Reads and writes the control's own BackColor.
				return this.BackColor;
			}
			set {
				this.BackColor = value;
			}
		}

		public string ToolbarSelectedItem {
			get {
				return m_selectedTab;
			}
			set {
				// Goes through SelectTab, so it presses the matching button but raises no
				// TabPageEvent; only clicks raise it.
				SelectTab(value);
			}
		}

		public void ToolbarItemActive(string tag, bool bEnabled)
		{
			for(int i = 0; i < m_arrButtons.Count; i++) {
				BarButtonItem btn = m_arrButtons[i] as BarButtonItem;
				// Only the first button with the tag changes: if tag "A" was added twice, the
				// second stays as it was; an unknown tag changes nothing.
				if(btn.Tag.ToString().Equals(tag)) {
					btn.Enabled = bEnabled;
					return;
				}
			}
		}

		public void ToolbarItemActive(bool bEnabled)
		{
			for(int i = 0; i < m_arrButtons.Count; i++) {
				BarButtonItem btn = m_arrButtons[i] as BarButtonItem;
				btn.Enabled = bEnabled;
			}
		}

		[Browsable(true)]
		public Color ToolbarItemBackColor {
			get {
				return bar1.Appearance.BackColor;
			}
			set {
				bar1.Appearance.BackColor = value;
			}
		}

		public void ToolbarItemAddRange(ArrayList arrTags, bool isBold) 
		{
			barManager1.BeginInit();
			PTMGUIControl obj;
			PTMGUIDecorator gui = PTMGUIDecorator.Instance;
			for (int i = 0; i < arrTags.Count; i++) {
				BarButtonItem button = new BarButtonItem();
				obj = gui.GetResourceDef(arrTags[i].ToString());
				button.Caption = obj.resourceText;
				button.ButtonStyle = BarButtonStyle.Check;
				button.Tag = arrTags[i].ToString();
				// A negative image index means caption only; otherwise the glyph is shown with the
				// caption.
				if (obj.resourceImageIndex >= 0) {
					button.Glyph = gui.GraphicResourceLibrary.GetImage16(obj.resourceImageIndex);
					button.PaintStyle = BarItemPaintStyle.CaptionGlyph;
				}

				if(isBold == true){
					button.OwnFont = new Font(button.Font.Name, 8.25f, FontStyle.Bold, GraphicsUnit.Point);
					button.UseOwnFont = true;
				}
				button.ItemClick += new ItemClickEventHandler(this.barButItem_ItemClick);
				barManager1.Items.Add(button);
				bar1.LinksPersistInfo.Add(new LinkPersistInfo(button, true));
				m_arrButtons.Add(button);
			}
			barManager1.EndInit();
			// Called directly with null arguments, which the handler ignores, to set the height
			// again after the bar was rebuilt.
			UserControl1_Resize(null, null);
		}

		private void barButItem_ItemClick(object sender, ItemClickEventArgs e) 
		{
			// Selecting before raising the event lets handlers read the new tag from
			// ToolbarSelectedItem; resetting every button also leaves the clicked one pressed
			// whatever its own check toggle did.
			SelectTab(e.Item.Tag.ToString());
			if(TabPageEvent != null)
				TabPageEvent(this, new PTMEControlEventArgs(e.Item.Tag.ToString()));
		}

		private void SelectTab(string tag)
		{
			// With tags A, B, C, selecting "B" presses B and releases A and C; an unknown tag
			// releases all, and a duplicated tag presses every copy.
			m_selectedTab = tag;
			for(int i = 0; i < m_arrButtons.Count; i++) {
				BarButtonItem btn = m_arrButtons[i] as BarButtonItem;
				if(btn.Tag.ToString().Equals(tag))
					btn.Down = true;
				else
					btn.Down = false;
			}
		}

		private void UserControl1_Resize(object sender, System.EventArgs e)
		{
			this.Height = barDockControlTop.Height;
			//In case of Toolbar removed.
			this.Invalidate(false);
		}

	}
}

namespace AlteRix.PTMUI.PTMUITabPageStyle
{
	public class UITabPageCustomPaintStyle : DevExpress.XtraBars.Styles.BarManagerOffice2003PaintStyle
	{
		public UITabPageCustomPaintStyle(DevExpress.XtraBars.Styles.BarManagerPaintStyleCollection collection) : base(collection) {}
		public override string Name { get { return "PTMUCTabScheme"; } }
		/// <summary>
		/// The base painters are created first, then the draw parameters are swapped for ones that
		/// supply the custom colour table.
		/// </summary>
		protected override void CreatePainters() {
			base.CreatePainters();
			fDrawParameters = new UITabPageCustomDrawParameters(this);
		}
	}

	public class UITabPageCustomDrawParameters : DevExpress.XtraBars.ViewInfo.BarOffice2003DrawParameters {
		public UITabPageCustomDrawParameters(DevExpress.XtraBars.Styles.BarManagerPaintStyle paintStyle) : base(paintStyle) { }
		protected override DevExpress.XtraBars.ViewInfo.BarColorConstants CreateColors() {
			return new UITabPageCustomColorConstants(PaintStyle);
		}
	}

	public class UITabPageCustomColorConstants : DevExpress.XtraBars.ViewInfo.BarWindowsXPColorConstants {
		public UITabPageCustomColorConstants(DevExpress.XtraBars.Styles.BarManagerPaintStyle paintStyle) : base(paintStyle){ }
		/// <summary>
		/// Base colours are filled first so only these six entries differ from the Windows XP
		/// table.
		/// </summary>
		protected override void InitColors() {
			base.InitColors();
			fColors[DevExpress.XtraBars.ViewInfo.BarColor.MenuBorder] = Color.IndianRed;
			fColors[DevExpress.XtraBars.ViewInfo.BarColor.MenuDisabledText] = Color.Azure;
			fColors[DevExpress.XtraBars.ViewInfo.BarColor.MenuImageArea] = Color.Beige;
			fColors[DevExpress.XtraBars.ViewInfo.BarColor.MenuContainerBackground] = Color.Aqua;
			fColors[DevExpress.XtraBars.ViewInfo.BarColor.MenuBackground] = Color.White;
			fColors[DevExpress.XtraBars.ViewInfo.BarColor.ToolbarImageBackground] = Color.Yellow;
		}
	}
}
