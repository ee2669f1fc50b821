/*
 * Loads UI resource definitions from configuration once, through a lazily created shared instance,
 * and applies them to WinForms and DevExpress controls: captions, tooltips, required-field
 * colours, date masks, grid views and columns, menus and toolbars. The first read of Instance runs
 * InitResources, which also sets the thread culture and the session's tax-year range, so those
 * side effects happen before any decorating call can run. Resource lookups throw when a key is
 * absent, so each decorating method relies on the configuration holding every tag it is given. The
 * static help method stands apart from the instance and keeps its own lazily built map from form
 * or control names to pages inside a compiled help file.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using AlteRix.PTMUI;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Mask;
using System.Globalization;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using AlteRix.PTMUtils.PTMUtilsCommon;

namespace AlteRix.PTMUtils.PTMUtilsGUI
{
	/// <summary>
	/// Holds the configuration-backed resource tables and formats shared by all decorating calls;
	/// the private constructor means instances come only from Instance, so every caller reads the
	/// same tables and any Set... change is seen by later lookups.
	/// </summary>
	public class PTMGUIDecorator
	{
		/// <summary>
		/// Map from the last dot-separated segment of a caller's name to a help page path; null
		/// until the first HelpProviderShowTopic call with a non-empty name fills it, then reused
		/// for the rest of the process.
		/// </summary>
		static Hashtable m_htHelp = null;
		private static PTMGUIDecorator decorator;
		/// <summary>
		/// Set only after configuration and the image library have loaded, so an exception during
		/// that set-up leaves it false and the next Instance read tries again from scratch.
		/// </summary>
		private static bool instanceFlag = false;
		/// <summary>
		/// Report caption strings keyed by resource ID; read by GetResourceDefReport and
		/// overwritten or extended by SetResourceDefReport.
		/// </summary>
		private Hashtable htResReports;
		/// <summary>
		/// PTMGUIControl definitions keyed by resource ID, which is the Tag text on decorated
		/// controls; every form, menu and toolbar decoration reads from here.
		/// </summary>
		private Hashtable htResDef;
		/// <summary>
		/// Column style definitions keyed by style name; each grid column's alignment comes from
		/// the entry named by its columnStyleName.
		/// </summary>
		private Hashtable htResGridStyles;
        /// <summary>
        /// PTMGUIGrid definitions keyed by grid name; they supply the column list built by
        /// DecorateGridAndInitColumns.
        /// </summary>
        private Hashtable htResGrids;
        private PTMGUIImageLibrary imageLib;
		
		/// <summary>
		/// Display and edit format for DateEdit controls; the next field is the mask they use while
		/// typing. Both come from configuration.
		/// </summary>
		private string m_dateFormatFull		= "";
		private string m_dateFormatEmpty	= "";
		/// <summary>
		/// Culture name from configuration; the CurrentCurrency setter replaces it and applies it
		/// to the thread.
		/// </summary>
		private string m_LocaleCode			= "";
		/// <summary>
		/// The empty string marks the symbol as not yet computed; LocalCurrencySymbol fills it on
		/// first read.
		/// </summary>
		private string m_CurrencySymbol		= "";

		private PTMGUIDecorator()
		{
		}
		internal static PTMGUIDecorator Instance
		{
			get
			{
				// The first read loads resources before the image library is created; the flag is
				// raised last so a half-built instance is never reused.
				if ( !instanceFlag )
				{
					decorator = new PTMGUIDecorator();
					decorator.InitResources();
					decorator.imageLib = new PTMGUIImageLibrary();
					instanceFlag = true;
				}

				return decorator;
			}
		}
		public string DateFormatFull
		{
			get
			{
				return m_dateFormatFull;
			}
		}
		public string DateFormatEmpty
		{
			get
			{
				return m_dateFormatEmpty;
			}
		}
		public string LocalCurrencySymbol
		{
			get
			{
				// Computed from the locale code current at the first read and then cached; because
				// the field stays non-empty, a later CurrentCurrency change does not refresh the
				// symbol. A locale code CultureInfo does not recognise throws here.
				if ( m_CurrencySymbol.Length == 0 )
				{
					//get currency symbol from current culture id
					CultureInfo locCurrency = new CultureInfo( m_LocaleCode );
					m_CurrencySymbol = locCurrency.NumberFormat.CurrencySymbol;
				}
				return m_CurrencySymbol;
			}
		}
		/// <summary>
		/// Copies every table and format out of a fresh configuration reader, derives the session
		/// tax-year range, and ends by applying the locale through CurrentCurrency; the locale must
		/// be read before that final assignment.
		/// </summary>
		private void InitResources()
		{
			PTMCConfigReader cfgReader	= new PTMCConfigReader();
			cfgReader.ReadConfiguration();
			htResDef					= cfgReader.ResourceControls;
			htResGrids					= cfgReader.ResourceGrids;
			htResGridStyles				= cfgReader.ResourceGridStyles;
			htResReports				= cfgReader.ResourceReportCaptions;
			m_dateFormatEmpty			= cfgReader.DateFormatEmpty;
			m_dateFormatFull			= cfgReader.DateFormatFull;
			m_LocaleCode				= cfgReader.LocaleCode;
			DateTime dtCurrTaxYearStart	= cfgReader.CurrentTaxYearStartDate;

			PTMCSession.SessionInstance.CurrentTaxYearDateStart	= dtCurrTaxYearStart;
			// The end is one year after the start minus one day, so a tax year that starts on the
			// 1st of a month ends on the last day of the previous month in the following year.
			PTMCSession.SessionInstance.CurrentTaxYearDateEnd	= dtCurrTaxYearStart.AddYears( 1 ).AddDays( -1 );
			
			cfgReader							= null;
			// Assigning through the property rather than the field makes the thread culture follow
			// the configured locale as soon as the instance exists.
			CurrentCurrency						= m_LocaleCode;
		}
		public string CurrentCurrency
		{
			get
			{
				return m_LocaleCode;
			}
			set
			{
				m_LocaleCode			= value;
				// The culture is built with user overrides allowed (true). An unknown locale code
				// throws here.
				// What Application.CurrentCulture's setter does on .NET; Mono's setter leaves the thread's culture as it was.
				System.Threading.Thread.CurrentThread.CurrentCulture	= new CultureInfo( m_LocaleCode, true );
			}
		}
		public PTMGUIImageLibrary GraphicResourceLibrary
		{
			get
			{
				return imageLib;
			}
		}
		public string GetResourceDefReport( string resourceID )
		{
			// Hashtable returns null for a missing key, so an unknown ID becomes a plain Exception
			// naming it; the stored value is returned through ToString.
			object o = htResReports[ resourceID ];
			if ( o == null )
				throw new Exception( @"Decorator: No Such Report Resource Definition: " + resourceID );
			return o.ToString();
		}
		public void SetResourceDefReport( string strKey, string strValue )
		{
			// Adds a new caption or replaces the existing one; the change lasts for the process
			// because the table belongs to the single shared instance.
			if ( htResReports.ContainsKey( strKey ) )
				htResReports[ strKey ]	= strValue;
			else
				htResReports.Add( strKey, strValue );
		}
		public void SetResourceDef( PTMGUIControl ctrlDef )
		{
			// Keyed by the definition's own resourceID, so later GetResourceDef and DecorateForm
			// calls with that tag pick up the new text, tooltip and flags.
			if ( htResDef.ContainsKey( ctrlDef.resourceID ) )
				htResDef[ ctrlDef.resourceID ] = ctrlDef;
			else
				htResDef.Add( ctrlDef.resourceID, ctrlDef );
		}
		public string GetResourceDefFormated( string resourceID )
		{
			// GetResourceDef throws for an unknown ID. Every "#VER#" in the text is then replaced
			// with an edition name: the pro package type gets one name and every other package
			// type gets the other.
			string res = GetResourceDef( resourceID ).resourceText;
			if ( PTMLicensePackageType.PTMCurrentPackageType == PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO )
				res = res.Replace( "#VER#", "Landlords PMP" );
			else
				res = res.Replace( "#VER#", "LPMR" );

			return res;
		}
		public string GetApplicationTitle
		{
			get
			{
				// Rebuilt on each read from the licence package type and the formatted database
				// version, so the title follows whatever the session reports at that moment.
				string appTitle = "";
				if ( PTMLicensePackageType.PTMCurrentPackageType == PTMLicensePackageType.PTM_PACKAGE_TYPE_PRO )
				{
					appTitle	= "Landlords Property Manager Professional v.";
					appTitle	+= PTMCSession.DBVersionFormated.ToString();
				}
				else
				{
					appTitle	= "Property Manager Regular v.";
					appTitle	+= PTMCSession.DBVersionFormated.ToString();
				}

				return appTitle;
			}
		}
		public PTMGUIControl GetResourceDef( string resourceID )
		{
			// Absence is turned into an exception here, so callers never receive null; the cast
			// relies on every stored value being a PTMGUIControl, which SetResourceDef keeps true.
			object o = htResDef[ resourceID ];
			if ( o == null )
				throw new Exception( @"Decorator: No Such Resource Definition: " + resourceID );
			return (PTMGUIControl)o;
		}
		public void DecorateGridAndInitColumns( GridControl grid, string gridName, bool useCardView )
		{
			// Each grid holds up to two views as level-tree nodes named "gv_card" and "gv_grid".
			// Once a mode's node exists, later calls for that mode only switch MainView and
			// return, so columns and appearance are built on the first call per mode and not
			// rebuilt afterwards.
			if ( useCardView && grid.LevelTree.Nodes.Contains( "gv_card" ) )
			{
				grid.MainView	= grid.LevelTree.Nodes[ "gv_card" ].LevelTemplate;
				return;
			}
			else if ( !useCardView && grid.LevelTree.Nodes.Contains( "gv_grid" ) )
			{
				grid.MainView	= grid.LevelTree.Nodes[ "gv_grid" ].LevelTemplate;
				return;
			}
			
			//retrieve grid structure
			PTMGUIGrid gridStructure = (PTMGUIGrid)htResGrids[ gridName ];

			CardView cardTemplate			= null;							//view in card mode
			GridView gridTemplate			= null;							//view in grid mode

			if ( useCardView )
			{
				if ( !grid.LevelTree.Nodes.Contains( "gv_card" ) )
				{
					cardTemplate				= new CardView();			//add card view template
					grid.LevelTree.Nodes.Add( "gv_card", cardTemplate );	//set it as default
				}
				grid.MainView					= grid.LevelTree.Nodes[ "gv_card" ].LevelTemplate;
				// The view is read back through MainView and its columns are cleared before
				// options are set, so the column loop starts from an empty view.
				cardTemplate					= grid.MainView as CardView;	//grid created, get object to populate columns
				cardTemplate.Columns.Clear();
				cardTemplate.OptionsView.ShowLines				= false;
				// Cards wrap into at most three columns across the view.
				cardTemplate.MaximumCardColumns					= 3;
				cardTemplate.OptionsBehavior.AutoHorzWidth		= true;
				cardTemplate.OptionsView.ShowCardCaption		= true;
				// The first column's caption becomes a label before the "{1}" placeholder in every
				// card caption, and that column is marked hidden so it does not also appear as a
				// card field. The flag is written on the shared definition object, so it stays set
				// for later calls on this grid name.
				cardTemplate.CardCaptionFormat					= gridStructure.gridColumns[ 0 ].columnCaption + ": {1}";
				cardTemplate.PaintStyleName						= "Flat";
				gridStructure.gridColumns[ 0 ].columnIsHidden	= true;
			}
			else
			{
				if ( !grid.LevelTree.Nodes.Contains( "gv_grid" ) )
				{
					gridTemplate				= new GridView();			//add grid view template
					grid.LevelTree.Nodes.Add( "gv_grid", gridTemplate );	//set it as default
				}
				grid.MainView					= grid.LevelTree.Nodes[ "gv_grid" ].LevelTemplate;
				gridTemplate					= grid.MainView as GridView;	//grid created, get object to populate columns
				gridTemplate.Columns.Clear();
				// Grid mode turns off grouping, row resizing, the column and group-panel menus and
				// the filter panel, while keeping a filter button in each header; Tab is not used
				// to move between cells.
				gridTemplate.OptionsView.ColumnAutoWidth			= true;
				gridTemplate.OptionsView.ShowGroupPanel				= false;
				gridTemplate.OptionsCustomization.AllowGroup		= false;
				gridTemplate.OptionsCustomization.AllowRowSizing	= false;
				//
				//menu options
				//
				gridTemplate.OptionsMenu.EnableColumnMenu			= false;
				gridTemplate.OptionsMenu.EnableGroupPanelMenu		= false;
				//filter panel options
				gridTemplate.OptionsView.ShowFilterPanel			= false;
				gridTemplate.OptionsView.HeaderFilterButtonShowMode	= FilterButtonShowMode.Button;
				gridTemplate.FocusRectStyle							= DrawFocusRectStyle.CellFocus;
				gridTemplate.OptionsNavigation.UseTabKey			= false;
				gridTemplate.PaintStyleName							= "Flat";
			}

			//populate columns
			if ( !htResGrids.Contains( gridName ) )
				throw new Exception( @"No	Such Grid Definition." );
			
			string localCurrency			= LocalCurrencySymbol;
			for ( int i = 0; i < gridStructure.gridColumns.Length; i++ )
			{
				PTMGUIGridColumn gridColumn		= gridStructure.gridColumns[ i ];	//get column structure
				// A definition with an empty field name yields no column, but the loop index still
				// advances, so later columns keep their position in the definition as their
				// VisibleIndex.
				if ( gridColumn.columnFieldName.Length != 0 )
				{
					GridColumn column				= new GridColumn();
					column.Caption					= gridColumn.columnCaption;
					column.FieldName				= gridColumn.columnFieldName;
					column.Name						= gridColumn.columnFieldName;
					column.StyleName				= gridColumn.columnStyleName;
					column.Width					= gridColumn.columnWidth;

					//check if column type is bit (show checkbox)
					if ( gridColumn.columnType == 5 )
					{
						// The check box maps checked to 1 and unchecked to 0, so the bound field
						// carries integers rather than booleans; the editor is registered in the
						// grid's repository before the column uses it.
						RepositoryItemCheckEdit chk	= new RepositoryItemCheckEdit();
						chk.ValueChecked			= 1;
						chk.ValueUnchecked			= 0;
						grid.RepositoryItems.Add( chk );
						column.ColumnEdit			= chk;
					}

					if ( !gridColumn.columnIsSizeble )
						column.OptionsColumn.FixedWidth		= true;
					if ( !gridColumn.columnIsSortable )
						column.OptionsColumn.AllowSort		= DefaultBoolean.False;
					// A true columnIsFilter turns filtering off for that column.
					if ( gridColumn.columnIsFilter )
						column.OptionsFilter.AllowFilter	= false;

					if ( gridColumn.columnDisplayFormat.Length != 0 )
					{
						// Any non-empty format string is treated as numeric: a format of "n2"
						// under an en-GB thread culture shows 1234.5 as 1,234.50.
						column.DisplayFormat.FormatType  = FormatType.Numeric;
						string format					= gridColumn.columnDisplayFormat;
						column.DisplayFormat.FormatString = format;
					}
					if ( gridColumn.columnIsReadOnly )
					{
						// Both flags are set so the cell neither accepts a changed value nor opens
						// an editor.
						column.OptionsColumn.ReadOnly	= true;
						column.OptionsColumn.AllowEdit	= false;
					}

					//decorate column style - header / cell
					PTMGUIGridColumnStyle columnStyle	= (PTMGUIGridColumnStyle)htResGridStyles[ gridColumn.columnStyleName ];
					switch ( columnStyle.styleAlignment )
					{
						case HorizontalAlignment.Center:
							column.AppearanceCell.TextOptions.HAlignment	= HorzAlignment.Center;
							column.AppearanceHeader.TextOptions.HAlignment	= HorzAlignment.Center;
							column.AppearanceHeader.Options.UseTextOptions	= true;
						break;
						case HorizontalAlignment.Right:
							column.AppearanceCell.TextOptions.HAlignment	= HorzAlignment.Far;
							column.AppearanceHeader.TextOptions.HAlignment	= HorzAlignment.Far;
							column.AppearanceHeader.Options.UseTextOptions	= true;
						break;
					}

					// Hidden flags take effect only in card mode; in grid mode every defined
					// column gets its definition index, so a column hidden in card mode still
					// shows as a grid column.
					if ( gridColumn.columnIsHidden && useCardView != false )
						column.VisibleIndex				= -1;			//hide and never show this column
					else
						column.VisibleIndex				= i;
					
					// Exactly one of the two templates is non-null for the current mode, and the
					// column goes into that view.
					if ( useCardView )
						cardTemplate.Columns.Add( column );
					else
						gridTemplate.Columns.Add( column );
				}
			}

			// Appearance changes are bracketed by SuspendLayout and ResumeLayout(false), so the
			// grid does not lay itself out after each property; false leaves the layout to the
			// next normal pass.
			grid.SuspendLayout();

			if ( useCardView )
			{
				// Card mode colours field labels and card captions from PTMGUIColors; the focused
				// card's caption switches to the selected-header colour with yellow text.
				grid.MainView.Appearance.GetAppearance( "FieldCaption" ).BackColor			= PTMGUIColors.COLOR_GRID_CARD_LEFT_PANE;
				grid.MainView.Appearance.GetAppearance( "FieldCaption" ).ForeColor			= Color.Black;

				grid.MainView.Appearance.GetAppearance( "CardCaption" ).BackColor			= PTMGUIColors.COLOR_GRID_CARD_HEADER_IDLE;
				grid.MainView.Appearance.GetAppearance( "CardCaption" ).ForeColor			= Color.Black;
				grid.MainView.Appearance.GetAppearance( "CardCaption" ).Font				= new Font( "Verdana", 8, FontStyle.Bold );
				
				grid.MainView.Appearance.GetAppearance( "FocusedCardCaption" ).BackColor	= PTMGUIColors.COLOR_GRID_CARD_HEADER_SELECTED;
				grid.MainView.Appearance.GetAppearance( "FocusedCardCaption" ).ForeColor	= Color.Yellow;
				grid.MainView.Appearance.GetAppearance( "FocusedCardCaption" ).Font			= new Font( "Verdana", 8, FontStyle.Bold );

				grid.MainView.Appearance.GetAppearance( "EmptySpace" ).BackColor			= PTMGUIColors.COLOR_FORM_BACK;
			}
			else
			{
				// The focused row and the row shown while the grid lacks focus share one colour,
				// so a selection looks the same whether or not the grid has focus; the focused
				// cell is a bluer shade of it.
				grid.MainView.Appearance.GetAppearance( "FocusedRow" ).BackColor		= Color.FromArgb( 164, 164, 196 );
				grid.MainView.Appearance.GetAppearance( "FocusedRow" ).ForeColor		= Color.Black;
				grid.MainView.Appearance.GetAppearance( "HideSelectionRow" ).BackColor	= Color.FromArgb( 164, 164, 196 );
				grid.MainView.Appearance.GetAppearance( "HideSelectionRow" ).ForeColor	= Color.Black;
				grid.MainView.Appearance.GetAppearance( "FocusedCell" ).BackColor		= Color.FromArgb( 164, 164, 255 );
				grid.MainView.Appearance.GetAppearance( "FocusedCell" ).ForeColor		= Color.Black;

				grid.MainView.Appearance.GetAppearance( "Empty" ).BackColor				= PTMGUIColors.COLOR_FORM_BACK;
				
				// Header and footer panels take the edit-box colour for both background and
				// border, which blends their borders into the panel.
				grid.MainView.Appearance.GetAppearance( "HeaderPanel" ).BackColor		= PTMGUIColors.COLOR_EDITBOX_BACK;
				grid.MainView.Appearance.GetAppearance( "HeaderPanel" ).BorderColor		= PTMGUIColors.COLOR_EDITBOX_BACK;
				grid.MainView.Appearance.GetAppearance( "HeaderPanel" ).Font			= new Font( "Verdana", 8, FontStyle.Bold );

				grid.MainView.Appearance.GetAppearance( "FooterPanel" ).BackColor		= PTMGUIColors.COLOR_EDITBOX_BACK;
				grid.MainView.Appearance.GetAppearance( "FooterPanel" ).BorderColor		= PTMGUIColors.COLOR_EDITBOX_BACK;
			}
			grid.ResumeLayout( false );
		}
		public void DecorateForm( ArrayList arrayControls, ToolTip tooltip, Control form )
		{
			// Existing tips are cleared first, so after the call only controls in this list carry
			// tooltips.
			tooltip.RemoveAll();
			for ( int i = 0; i < arrayControls.Count; i++ )
			{
				Control ctrl								= arrayControls[ i ] as Control;
				// A control with an empty Tag is left untouched; any other Tag must be a known
				// resource ID, or GetResourceDef throws and the remaining controls are not
				// decorated.
				if ( ctrl.Tag.ToString().Length != 0 )
				{
					PTMGUIControl ctrlDef						= GetResourceDef( ctrl.Tag.ToString() );
					tooltip.SetToolTip( ctrl, ctrlDef.resourceTooltip );
					
					string ctrlType								= ctrl.GetType().ToString();
					// The branch is chosen by the exact runtime type name, so a subclass of any
					// listed type falls to the default branch and only has its Text set.
					switch ( ctrlType )
					{
						case "System.Windows.Forms.Label":
							// Text is rebuilt from the definition on each call, so decorating the
							// same form again does not stack colons.
							ctrl.Text	= ctrlDef.resourceText + ":";
							// Labels tagged "1185" or "1191" keep their place in the z-order;
							// every other label goes to the back.
							if ( ctrl.Tag.ToString() != "1185" && ctrl.Tag.ToString() != "1191" )
								ctrl.SendToBack();			//send to back as it is transparent and we want to see backcolor of text- fields
						break;
						case "DevExpress.XtraEditors.TextEdit":
							TextEdit txt						= ctrl as TextEdit;
							if ( ctrlDef.resourceIsRequred )
							{
								txt.BackColor					= PTMGUIColors.COLOR_CONTROL_REQUIRED_BACK;
								txt.Properties.Appearance.Options.UseBackColor	= true;
							}
							// A size of zero leaves the editor's own length limit unchanged.
							if ( ctrlDef.resourceSize != 0 )
								txt.Properties.MaxLength		= ctrlDef.resourceSize;	//set max size
						break;
						case "DevExpress.XtraEditors.MemoEdit":
							// Memo text is cleared rather than set from the definition, so the
							// caption text is never written into it.
							ctrl.Text							= "";
							if ( ctrlDef.resourceIsRequred )
							{
								MemoEdit memoEdit					= ctrl as MemoEdit;
								memoEdit.BackColor					= PTMGUIColors.COLOR_CONTROL_REQUIRED_BACK;
								memoEdit.Properties.Appearance.Options.UseBackColor	= true;
							}
						break;
						case "DevExpress.XtraEditors.SpinEdit":
							if ( ctrlDef.resourceIsRequred )
							{
								SpinEdit spin						= ctrl as SpinEdit;
								spin.BackColor						= PTMGUIColors.COLOR_CONTROL_REQUIRED_BACK;
								spin.Properties.Appearance.Options.UseBackColor	= true;
							}
						break;
						case "DevExpress.XtraEditors.DateEdit":
							DateEdit dte						= ctrl as DateEdit;
							dte.EditValue						= null;			//setting null so that masked edit control can show empty date string
							RepositoryItemDateEdit dtProp		= dte.Properties;
							// Display and edit share the full date format, while typing follows
							// the simple mask from configuration.
							dtProp.DisplayFormat.FormatString	= DateFormatFull;
							dtProp.EditFormat.FormatString		= DateFormatFull;
							dtProp.MaskData.MaskType			= MaskType.Simple;
							dtProp.MaskData.EditMask			= DateFormatEmpty;
							if ( ctrlDef.resourceIsRequred )
							{
                                dte.BackColor = PTMGUIColors.COLOR_CONTROL_REQUIRED_BACK;
								dte.Properties.Appearance.Options.UseBackColor	= true;
							}
						break;
						case "DevExpress.XtraEditors.SimpleButton":
							DevExpress.XtraEditors.SimpleButton btn	= ctrl as DevExpress.XtraEditors.SimpleButton;
							ctrl.Text								= ctrlDef.resourceText;
							btn.Appearance.TextOptions.WordWrap		= WordWrap.NoWrap;
							btn.Appearance.TextOptions.HAlignment	= DevExpress.Utils.HorzAlignment.Near;
							// A button gets an image only when the definition gives a positive
							// image size; otherwise the image already on the button stays.
							if ( ctrlDef.resourceImageSize > 0 )
								btn.Image							= imageLib.GetImage( ctrlDef );
						break;
						case "AlteRix.PTMUI.UILookUpSelector":
							AlteRix.PTMUI.UILookUpSelector ls	= ctrl as AlteRix.PTMUI.UILookUpSelector;
							// Both selector types also carry the tooltip on their inner
							// LookUpEditControl, and the required colour is set on the outer
							// control only.
							tooltip.SetToolTip( ls.LookUpEditControl, ctrlDef.resourceTooltip );
							if ( ctrlDef.resourceIsRequred )
								ls.BackColor					= PTMGUIColors.COLOR_CONTROL_REQUIRED_BACK;
						break;
						case "AlteRix.PTMUI.UILookUpSelectorEx":
							AlteRix.PTMUI.UILookUpSelectorEx ls1	= ctrl as AlteRix.PTMUI.UILookUpSelectorEx;
							tooltip.SetToolTip( ls1.LookUpEditControl, ctrlDef.resourceTooltip );
							if ( ctrlDef.resourceIsRequred )
								ls1.BackColor					= PTMGUIColors.COLOR_CONTROL_REQUIRED_BACK;
						break;
						case "AlteRix.PTMUI.UICaption":
							AlteRix.PTMUI.UICaption caption	= ctrl as AlteRix.PTMUI.UICaption;
							// A caption always gets an image from the library, whatever the
							// definition's image size, unlike buttons.
							caption.Image							= imageLib.GetImage( ctrlDef );
							caption.Text							= ctrlDef.resourceText;
						break;
						//
						//default resourceText set
						//
						default:
							ctrl.Text								= ctrlDef.resourceText;
						break;
					}
				}
			}
		}
		/// <summary>
		/// With a null barManager a new manager is built with its own controller and a full-width
		/// top bar as main menu; otherwise the first bar of the given manager is extended. Each
		/// call adds one top-level sub-menu, described by the menuTag resource, with one button per
		/// entry in arrSubMenuNames. The manager is returned so later calls can pass it back and
		/// add more top-level menus to the same bar.
		/// </summary>
		public BarManager CreateMenu( ContainerControl holderForm, BarManager barManager, string menuTag, ArrayList arrSubMenuNames, ArrayList arrSubMenuNewGroup )
		{
			PTMGUIControl menuInfo			= default(PTMGUIControl);

			Bar mainBarItems			= null;
			if ( barManager == null )
			{
				BarAndDockingController barCntrl		= new BarAndDockingController();

				barCntrl.LookAndFeel.Style				= DevExpress.LookAndFeel.LookAndFeelStyle.Office2003; 
				barCntrl.LookAndFeel.UseDefaultLookAndFeel	= false; 
				barCntrl.LookAndFeel.UseWindowsXPTheme	= false;
				barCntrl.AppearancesBar.Bar.BackColor	= PTMGUIColors.COLOR_FORM_BACK;
				barCntrl.AppearancesBar.Bar.Options.UseBackColor	= true;

				barManager				= new BarManager();

				mainBarItems			= new Bar();
				barManager.Bars.Add( mainBarItems );
				barManager.Controller	= barCntrl;

				barManager.MainMenu		= mainBarItems;
				barManager.Form			= holderForm;
				barManager.AllowCustomization	= false;
				barManager.AllowQuickCustomization	= false;
				//
				mainBarItems.OptionsBar.UseWholeRow	= true;		//set full width
				mainBarItems.DockStyle	= BarDockStyle.Top;
				mainBarItems.Appearance.BackColor	= PTMGUIColors.COLOR_FORM_BACK;
				mainBarItems.Appearance.Options.UseBackColor	= true;
				//submenu style
				barCntrl.AppearancesBar.SubMenu.Menu.BackColor	= Color.White;
				barCntrl.AppearancesBar.SubMenu.SideStrip.BackColor	= Color.Gainsboro;
				barCntrl.PropertiesBar.SubmenuHasShadow	= false;
			}
			else
			{
				mainBarItems			= barManager.Bars[ 0 ];
			}

			barManager.BeginInit();
			mainBarItems.CanDockStyle		= BarCanDockStyle.Top;
			menuInfo						= Instance.GetResourceDef( menuTag );

			//add menu to list
			BarSubItem barItem1				= new BarSubItem();
			barItem1.PaintStyle				= BarItemPaintStyle.CaptionGlyph;
			// A negative image index means the top-level item shows its caption with no glyph.
			if ( menuInfo.resourceImageIndex >= 0 )
				barItem1.Glyph				= Instance.GraphicResourceLibrary.GetImage16( menuInfo.resourceImageIndex );
			barItem1.Caption				= menuInfo.resourceText;
			// The tag is the raw menu tag, so handlers can tell which top-level menu an item
			// belongs to.
			barItem1.Tag					= menuTag;
			barManager.Items.Add( barItem1 );
            mainBarItems.LinksPersistInfo.Add( new LinkPersistInfo( barItem1 ) );
			
			//get submenus
			PTMGUIDecorator pmtGUIdec		= Instance;
			if ( arrSubMenuNames != null )
			{
				for ( int i = 0; i < arrSubMenuNames.Count; i++ )
				{
					BarButtonItem subMenuItem		= new BarButtonItem();
					
					subMenuItem.Tag					= arrSubMenuNames[ i ].ToString();
					subMenuItem.PaintStyle			= BarItemPaintStyle.CaptionGlyph;
					subMenuItem.Caption				= arrSubMenuNames[ i ].ToString() ;
					// Sub-menu captions are the given strings as they stand, not resource lookups,
					// and the Tag ends up equal to the caption, so handlers identify these items
					// by their caption text.
					subMenuItem.Tag					= subMenuItem.Caption;		//set caption as a tag

					//add group - separator
					bool bAddGroup					= false;
					// arrSubMenuNewGroup runs parallel to arrSubMenuNames: entry i is unboxed as
					// bool, so it needs at least as many entries, each a boxed bool; true starts a
					// new group before that item.
					if ( arrSubMenuNewGroup != null )
						bAddGroup					= (bool)arrSubMenuNewGroup[i];

					barItem1.LinksPersistInfo.Add( new LinkPersistInfo( subMenuItem, bAddGroup ) );
					barManager.Items.Add( subMenuItem );
				}
			}
			
			barManager.EndInit();
			return barManager;
		}
		/// <summary>
		/// Always creates a new controller and a new top bar and makes that bar the main menu of
		/// the supplied manager, which must already exist. toolbarButtonTags and toolbarShotrcuts
		/// run parallel: entry i of the shortcut list is unboxed as Keys.
		/// </summary>
		public void DecorateToolbar( BarManager barManager, ArrayList toolbarButtonTags, ArrayList toolbarShotrcuts, ContainerControl toolbarContainer )
		{
			//styles
			BarAndDockingController barCntrl		= new BarAndDockingController();

			barCntrl.LookAndFeel.Style				= DevExpress.LookAndFeel.LookAndFeelStyle.Office2003; 
			barCntrl.LookAndFeel.UseDefaultLookAndFeel	= false; 
			barCntrl.LookAndFeel.UseWindowsXPTheme	= false;
			barCntrl.AppearancesBar.Bar.BackColor	= PTMGUIColors.COLOR_FORM_BACK;
			barCntrl.AppearancesBar.Bar.Options.UseBackColor	= true;
			
			Bar toolBarItems						= new Bar();
			barManager.BeginInit();
			barManager.AllowCustomization			= false;
			barManager.AllowQuickCustomization		= false;
			barManager.AllowMoveBarOnToolbar		= false;
			barManager.Bars.Add( toolBarItems );
			barManager.Controller					= barCntrl;
			barManager.MainMenu						= toolBarItems;
			barManager.Form							= toolbarContainer;
			toolBarItems.DockStyle					= BarDockStyle.Top;
			toolBarItems.OptionsBar.UseWholeRow		= true;
			toolBarItems.CanDockStyle				= BarCanDockStyle.Top;
			toolBarItems.OptionsBar.AllowQuickCustomization = false;
			toolBarItems.Appearance.BackColor		= PTMGUIColors.COLOR_FORM_BACK;
			toolBarItems.Appearance.Options.UseBackColor	= true;

			PTMGUIDecorator pmtGUIdec				= Instance;
			for ( int i = 0; i < toolbarButtonTags.Count; i++ )
			{
				//get button resource definition
				PTMGUIControl toolHolder						= pmtGUIdec.GetResourceDef( toolbarButtonTags[ i ].ToString() );

				//set button properties
				BarButtonItem toolBarItemController		= new BarButtonItem();
				toolBarItemController.Tag				= toolbarButtonTags[ i ].ToString();
				toolBarItemController.PaintStyle		= BarItemPaintStyle.CaptionGlyph;
				toolBarItemController.Caption			= toolHolder.resourceText;
				// The glyph is always fetched from the definition's image index, with no check for
				// a negative index as CreateMenu has.
				toolBarItemController.Glyph				= pmtGUIdec.GraphicResourceLibrary.GetImage16( toolHolder.resourceImageIndex );
				// A boxed Keys.Control | Keys.S, for example, gives the button a Ctrl+S shortcut.
				toolBarItemController.ItemShortcut		= new BarShortcut( (Keys)toolbarShotrcuts[i] );
				barManager.Items.Add( toolBarItemController );
				
				//add to controller collection
				toolBarItems.LinksPersistInfo.Add( new LinkPersistInfo( toolBarItemController ) );
			}
			barManager.EndInit();
		}
		public void DecorateForm( Form decForm, bool bUseMainTitle )
		{
            // The definitions looked up here are not used for the title, but each lookup throws if
            // its key is absent: "4000" always, and the form's Tag only when bUseMainTitle is
            // false.
            GetResourceDef( "4000" );
			if ( !bUseMainTitle )
                GetResourceDef(decForm.Tag.ToString());
            else
			{
				GetResourceDef( "4000" );	//force to cache resource def
			}
			decForm.BackColor	= PTMGUIColors.COLOR_FORM_BACK;
			// The title comes from GetApplicationTitle whatever the flag, so every decorated form
			// shows the same edition and version text.
			decForm.Text		= GetApplicationTitle;
		}
		public static void HelpProviderShowTopic( string callerControlName, Control callerForm )
		{
			//check if we have help file, the path is: \\HTML_Files\\landlords_property_tax_manager\\file_name.htm

			if ( callerControlName == null || callerControlName.Length == 0 )
				return;

			// Folder prefix inside the compiled help file; the topic path for the caller is
			// appended below.
			string helpFileName				= @"/HTML_Files/landlords_property_tax_manager/";
			
			//build a dictionary
			if ( m_htHelp == null )
			{
				// Built once on first use and kept for the process; a name not in the table falls
				// back to the default page below.
				m_htHelp						= new Hashtable();
				m_htHelp.Add( "FormDialogDateSelect", "05_report_manager/00_report_manager.htm" );
				m_htHelp.Add( "FormDialogPortfolioSelect", "01_portfolio_management.htm" );
				m_htHelp.Add( "FormDialogSettings", "011_preferences.htm" );
				m_htHelp.Add( "FormDialogReportCostHistory", "05_report_manager/03_cost_history_report.htm" );
				m_htHelp.Add( "FormDialogReportMortgageLoan", "05_report_manager/05_mortgage_loan_analyser.htm" );
				m_htHelp.Add( "FormDialogReportProfitAnalyzer", "05_report_manager/00_profit_and_loss/00_property_profit_analyser.htm" );
				m_htHelp.Add( "FormDialogTaxManager", "04_income_tax_calculator/00_income_tax_calculator.htm" );
				m_htHelp.Add( "FormEntityFinanceAddPayments", "03_finance_manager/00_finance_manager.htm" );

				m_htHelp.Add( "FormEntityPropertyDetailEarlyWarning", "06_early_warning_system/00_early_warning_system.htm" );
				m_htHelp.Add( "FormEntityPropertyIns", "00_property_manager/00_property_details/02_utility_and_insurance.htm" );
				m_htHelp.Add( "FormEntityPropertyMaintenanceFixxes", "00_property_manager/01_maintenance_and_repairs.htm" );
				m_htHelp.Add( "FormEntityPropertyMaintenanceFurniture", "00_property_manager/01_maintenance_and_repairs.htm" );
				m_htHelp.Add( "FormEntityPropertyMaintenanceMaintRepair", "00_property_manager/01_maintenance_and_repairs.htm" );
				m_htHelp.Add( "FormEntityPropertyOtherCost", "00_property_manager/04_professional_legal_other_costs.htm" );
				m_htHelp.Add( "FormEntityPropertyPayment", "00_property_manager/02_rents_rates_insurance.htm" );
				m_htHelp.Add( "FormEntityPropertyProfAndLegal", "00_property_manager/04_professional_legal_other_costs.htm" );
				m_htHelp.Add( "FormEntityPropertyPurchaseFee", "00_property_manager/01_purchase_and_selling_details/01_purchasing_details.htm" );
				m_htHelp.Add( "FormEntityPropertyRRIIns", "00_property_manager/02_rents_rates_insurance.htm" );
				m_htHelp.Add( "FormEntityPropertyRRIRate", "00_property_manager/02_rents_rates_insurance.htm" );
				m_htHelp.Add( "FormEntityPropertyRoom", "00_property_manager/00_property_details/01_main_information.htm" );
				m_htHelp.Add( "FormEntityPropertySafeCert", "00_property_manager/00_property_details/03_safety_certificates.htm" );
				m_htHelp.Add( "FormEntityPropertySellingFee", "00_property_manager/01_purchase_and_selling_details/02_selling_details.htm" );
				m_htHelp.Add( "FormEntityPropertyTenantHistory", "01_tenant_manager/03_tenancy_details.htm" );
				m_htHelp.Add( "FormEntityPropertyTravel", "00_property_manager/03_services_wages_travel.htm" );
				m_htHelp.Add( "FormEntityPropertyUtil", "00_property_manager/00_property_details/02_utility_and_insurance.htm" );
				m_htHelp.Add( "FormEntityPropertyValuation", "00_property_manager/01_purchase_and_selling_details/02_selling_details.htm" );
				m_htHelp.Add( "FormEntityPropertyWage", "00_property_manager/03_services_wages_travel.htm" );
				m_htHelp.Add( "FormEntityTenantIdentity", "01_tenant_manager/02_tenant_details.htm" );
				m_htHelp.Add( "FormEntityTenantOtherInfo", "01_tenant_manager/02_tenant_details.htm" );
				m_htHelp.Add( "FormEntityTenantPrevAddress", "01_tenant_manager/02_tenant_details.htm" );
				m_htHelp.Add( "FormEntityTenantRent", "01_tenant_manager/04_rent_schedule.htm" );
				m_htHelp.Add( "FormEntityTenantTenancyAgreement", "01_tenant_manager/03_tenancy_details.htm" );
				//
				m_htHelp.Add( "FormMainContact", "02_contact_manager/00_contact_manager.htm" );
				m_htHelp.Add( "FormMainEarlyWarningEdit", "06_early_warning_system/00_early_warning_system.htm" );
				m_htHelp.Add( "FormMainEarlyWarningView", "06_early_warning_system/00_early_warning_system.htm" );
				m_htHelp.Add( "FormMainFinance", "03_finance_manager/00_finance_manager.htm" );
				m_htHelp.Add( "FormMainPortfolio", "01_portfolio_management.htm" );
				m_htHelp.Add( "FormMainPropertyDetail", "00_property_manager/00_property_details/00_property_details.htm" );
				m_htHelp.Add( "FormMainReport", "05_report_manager/00_report_manager.htm" );
				m_htHelp.Add( "FormMainTenant", "01_tenant_manager/01_tenant_manager.htm" );
				m_htHelp.Add( "FormEntityTenantTenancyAgreementPrev", "01_tenant_manager/03_tenancy_details.htm" );
				m_htHelp.Add( "FormEntityPropertyIncome", "00_property_manager/05_other_income.htm" );
				m_htHelp.Add( "FormEntityTenantRentAdHoc", "01_tenant_manager/04_rent_schedule.htm" );
				m_htHelp.Add( "FormReport", "05_report_manager/00_report_manager.htm" );
				m_htHelp.Add( "FormReportProfitAndLoss", "05_report_manager/00_profit_and_loss/00_profit_loss_report.htm" );
				//
				m_htHelp.Add( "UCEarlyWarningEditStatus", "06_early_warning_system/02_early_warning_system_edit.htm" );
				m_htHelp.Add( "UCEarlyWarningViewStatus", "06_early_warning_system/01_early_warning_system_view.htm" );
				m_htHelp.Add( "UCEntityContact", "02_contact_manager/00_contact_manager.htm" );
				m_htHelp.Add( "UCEntityFinanceManagerMain", "03_finance_manager/01_finance_overview.htm" );
				m_htHelp.Add( "UCEntityFinanceManagerDetails", "03_finance_manager/02_finance_details.htm" );
				m_htHelp.Add( "UCEntityPortfolio", "01_portfolio_management.htm" );
				m_htHelp.Add( "UCEntityPropertyAdvertisement", "00_property_manager/00_property_details/04_advertisement.htm" );
				m_htHelp.Add( "UCEntityPropertyCert", "00_property_manager/00_property_details/03_safety_certificates.htm" );
				m_htHelp.Add( "UCEntityPropertyDetail", "00_property_manager/00_property_details/01_main_information.htm" );
				m_htHelp.Add( "UCEntityPropertyMaintenanceRepair", "00_property_manager/01_maintenance_and_repairs.htm" );
				m_htHelp.Add( "UCEntityPropertyProLegalOtherCosts", "00_property_manager/04_professional_legal_other_costs.htm" );
				m_htHelp.Add( "UCEntityPropertyProLegalOtherCost", "00_property_manager/04_professional_legal_other_costs.htm" );
				m_htHelp.Add( "UCEntityPropertyPurchase", "00_property_manager/01_purchase_and_selling_details/01_purchasing_details.htm" );
				m_htHelp.Add( "FormEntityPropertyOffPlanDeposit", "00_property_manager/01_purchase_and_selling_details/01_purchasing_details.htm" );
				m_htHelp.Add( "UCEntityPropertySWT", "00_property_manager/03_services_wages_travel.htm" );
				//
				m_htHelp.Add( "UCEntityPropertySale", "00_property_manager/01_purchase_and_selling_details/02_selling_details.htm" );
				m_htHelp.Add( "UCEntityPropertyUtilsIns", "00_property_manager/00_property_details/02_utility_and_insurance.htm" );
				m_htHelp.Add( "UCEntityPropetyRentRateInsurance", "00_property_manager/02_rents_rates_insurance.htm" );
				m_htHelp.Add( "UCEntityPropertyRentRateInsurance", "00_property_manager/02_rents_rates_insurance.htm" );
				m_htHelp.Add( "UCEntityReportProperty", "05_report_manager/00_report_manager.htm" );
				m_htHelp.Add( "UCEntityReportTenant", "05_report_manager/00_report_manager.htm" );
				m_htHelp.Add( "UCEntityTenantIdentity", "01_tenant_manager/02_tenant_details.htm" );
				m_htHelp.Add( "UCEntityTenantMain", "01_tenant_manager/02_tenant_details.htm" );
				m_htHelp.Add( "UCEntityTenantReferees", "01_tenant_manager/02_tenant_details.htm" );
				m_htHelp.Add( "UCEntityTenantRents", "01_tenant_manager/04_rent_schedule.htm" );
				m_htHelp.Add( "UCEntityTenantTenancyHistory", "01_tenant_manager/03_tenancy_details.htm" );
				m_htHelp.Add( "UCEntityPropertyIncome", "00_property_manager/05_other_income.htm" );
				m_htHelp.Add( "UCEarlyWarningViewExpiringTenancies", "06_early_warning_system/00_early_warning_system.htm" );
				m_htHelp.Add( "UCEarlyWarningViewPropertyTasks", "06_early_warning_system/00_early_warning_system.htm" );
				m_htHelp.Add( "UCEarlyWarningViewRents", "06_early_warning_system/00_early_warning_system.htm" );
				m_htHelp.Add( "UCEntityPropertyTask", "00_property_manager/00_property_details/05_property_task.htm" );
				m_htHelp.Add( "FormEntityPropertyTask", "00_property_manager/00_property_details/05_property_task.htm" );
				m_htHelp.Add( "UCEntityTenantRentManagement", "01_tenant_manager/05_rent_management.htm" );
				m_htHelp.Add( "UCEntityPropertyGallery", "00_property_manager/00_property_details/06_property_gallery.htm" );
				m_htHelp.Add( "UCEarlyWarningViewFinances", "06_early_warning_system/00_early_warning_system.htm" );
				// graphic reports
				m_htHelp.Add( "FormGraphicReportPortfolioIncome", "05_report_manager/01_eya/01_portfolio_income_assessment.htm" );
				m_htHelp.Add( "FormGraphicReportProfitLossPortfolio", "05_report_manager/00_profit_and_loss/01_cash_flow_analyser.htm" );
				m_htHelp.Add( "FormGraphicReportProfitLossProperty", "05_report_manager/00_profit_and_loss/01_cash_flow_analyser.htm" );
				m_htHelp.Add( "FormGraphicReportValuationAnalyser", "05_report_manager/01_eya/02_valuation_analyser.htm" );
				//
				m_htHelp.Add( "FormDialogWizzard", "011_portfolio_wizzard.htm" );
				m_htHelp.Add( "FormDialogBackupReminder", "04_backup.htm" );
				m_htHelp.Add( "UCEntityPropertySearch", "00_property_manager/06_search.htm" );
			}
						
			try
			{
				 //parse caller name to get message id
				string[] nameItems	= callerControlName.Split( ".".ToCharArray() );
				// Only the last dot-separated segment counts: "App.Forms.FormMainTenant" gives
				// "FormMainTenant", which maps to the prefix plus
				// "01_tenant_manager/01_tenant_manager.htm".
				string msgName		= nameItems[ nameItems.Length - 1 ];
				if ( m_htHelp.ContainsKey( msgName ) )
					helpFileName	+= m_htHelp[ msgName ].ToString();
				else
					helpFileName	+= "00_landlords_property_tax_manager.htm";

				//use any form
				Form hf				= new Form();
				// A new form with its handle created serves as the parent for Help.ShowHelp, so
				// the call does not depend on the state of callerForm.
				hf.CreateControl();
				
				// The help file is expected as PTMHelp.chm under the session's application root
				// folder; any exception from the lookup, the form or ShowHelp is swallowed, so a
				// failure to show help never reaches the caller.
				Help.ShowHelp( hf, PTMCSession.SessionInstance.ApplicationRootFolder + "\\PTMHelp.chm", HelpNavigator.Topic, helpFileName );
			}
			catch
			{
			}
		}
	}
}
