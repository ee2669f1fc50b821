/*
 * A base Windows Forms form for entity screens. Its constructor styles six DevExpress style
 * controllers with hot-flat borders and colors from PTMGUIColors, and SetControlAsReadOnly later
 * assigns those controllers to editors. On load, the form is decorated through PTMGUIDecorator and
 * help requests are routed to HelpSystemShow. Descendants build a toolbar through the
 * CreateToolbar overloads, which end in one shared BarManager that wires its items to
 * EventHandlerToolbarItemClicked, and descendants must override that handler. The other helpers
 * read, locate and refill rows of a grid's main ColumnView through DataRowView, validate date
 * ranges, and show or hide one splash dialog.
 */
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace AlteRix.ALVORIAEntity


{
	public class FormBase : System.Windows.Forms.Form
	{
		protected string m_EntityTableName = "";
		protected string m_EntityPKColName = "";
		/// <summary>
		/// When empty, CreateToolbar with forceSave false offers button 1011 with Ctrl+N instead of
		/// 1012 with Ctrl+S.
		/// </summary>
		protected string m_EntityPKColValue = "";
  /// <summary>
  /// Null while no splash is shown; SplashScreen creates it on show and closes, disposes and nulls
  /// it on hide.
  /// </summary>
  private ZalmeRel.ALVORIAEntityForms.FormDialogSplash m_splashSmall = null;
	
		/// <summary>
		/// The style controllers are created in InitializeComponent inside the components
		/// container, so Dispose frees them with it.
		/// </summary>
		protected internal DevExpress.XtraEditors.StyleController styleControllerButton;
		protected internal DevExpress.XtraEditors.StyleController styleControllerCheckBox;
		protected internal DevExpress.XtraEditors.StyleController styleControllerInputText;
		protected internal DevExpress.XtraEditors.StyleController styleControllerInputNumber;
		protected internal DevExpress.XtraEditors.StyleController styleControllerInputTextRO;
		protected internal DevExpress.XtraEditors.StyleController styleControllerInputNumberRO;

		/// <summary>
		/// Created on first use by the three-argument CreateToolbar and reused by later calls.
		/// </summary>
		private DevExpress.XtraBars.BarManager m_BarManager = null;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// InitializeComponent must run first, because the style controllers stay null until it
		/// creates them.
		/// </summary>
		public FormBase()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			styleControllerButton.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			styleControllerButton.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			styleControllerInputText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			styleControllerInputText.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			styleControllerInputNumber.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			styleControllerInputNumber.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			styleControllerInputTextRO.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			styleControllerInputTextRO.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			styleControllerInputNumberRO.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			styleControllerInputNumberRO.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			styleControllerCheckBox.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

			DevExpress.Utils.AppearanceObject style;

			style = styleControllerButton.Appearance;
			style.Font = new Font("Microsoft Sans Serif",8.25f,FontStyle.Bold);
			style.BackColor = PTMGUIColors.COLOR_BUTTON_BACK;
			styleControllerButton.Appearance.BorderColor = PTMGUIColors.COLOR_BUTTON_BORDER;
			styleControllerCheckBox.Appearance.Options.UseBackColor = true;

			style = styleControllerInputText.Appearance;
			style.Options.UseBackColor = true;
			style.BackColor = PTMGUIColors.COLOR_EDITBOX_BACK;
			styleControllerInputText.Appearance.BorderColor = PTMGUIColors.COLOR_EDITBOX_BACK;
			
			// Read-only editors get COLOR_FORM_FORE as background and gray text, so they look
			// different from the editable controllers styled above.
			styleControllerInputTextRO.Appearance.BorderColor = PTMGUIColors.COLOR_FORM_FORE;
			style = styleControllerInputTextRO.Appearance;
			style.Options.UseBackColor = true;
			style.Options.UseForeColor = true;
			style.BackColor = PTMGUIColors.COLOR_FORM_FORE; 
			style.ForeColor = Color.Gray;
			styleControllerInputTextRO.Appearance.BorderColor = PTMGUIColors.COLOR_FORM_FORE;

			style = styleControllerInputNumber.Appearance;
			style.Options.UseBackColor = true;
			style.BackColor = PTMGUIColors.COLOR_EDITBOX_BACK;
			styleControllerInputNumber.Appearance.BorderColor = PTMGUIColors.COLOR_EDITBOX_BACK;
			
			styleControllerInputNumberRO.Appearance.BorderColor = PTMGUIColors.COLOR_FORM_FORE;
			style = styleControllerInputNumberRO.Appearance;
			style.Options.UseBackColor = true;
			style.Options.UseForeColor = true;
			style.BackColor = PTMGUIColors.COLOR_FORM_FORE;
			style.ForeColor = Color.Gray;
			styleControllerInputNumberRO.Appearance.BorderColor = PTMGUIColors.COLOR_FORM_FORE;
			return;
		}

		/// <summary>
		/// Disposing the components container also disposes every style controller registered in
		/// it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ( components != null ) {
					components.Dispose();
				}

			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBase));
			this.styleControllerButton = new DevExpress.XtraEditors.StyleController(this.components);
			this.styleControllerCheckBox = new DevExpress.XtraEditors.StyleController(this.components);
			this.styleControllerInputText = new DevExpress.XtraEditors.StyleController(this.components);
			this.styleControllerInputNumber = new DevExpress.XtraEditors.StyleController(this.components);
			this.styleControllerInputTextRO = new DevExpress.XtraEditors.StyleController(this.components);
			this.styleControllerInputNumberRO = new DevExpress.XtraEditors.StyleController(this.components);

			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.SuspendLayout();

			this.styleControllerCheckBox.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.styleControllerCheckBox.LookAndFeel.UseDefaultLookAndFeel = false;

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(286, 214);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FormBase";
			this.Load += new System.EventHandler(this.FormBase_Load);
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.ResumeLayout(false);	
			return;
		}
		#endregion

		/// <summary>
		/// The DesignMode check keeps the decorator from running inside the designer, and
		/// HelpRequested is only subscribed at run time.
		/// </summary>
		private void FormBase_Load(object sender, System.EventArgs e)
		{
			if (this.DesignMode) { return; }

			PTMGUIDecorator.Instance.DecorateForm(this, true);
			
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FormBase_HelpRequested);

			return;
		}

		/// <summary>
		/// Returns the column's text for the focused row, or an empty string when the focused
		/// handle is negative; it assumes MainView is a ColumnView bound to DataRowView rows.
		/// </summary>
		protected string GetEntityColumnValue(GridControl grid, string columnName)
		{
			string textResource = "";
			int rw = -1;

			ColumnView gv = (grid.MainView as ColumnView);
			rw = gv.FocusedRowHandle;

			if (rw < 0) { return textResource; }

			DataRowView dv = gv.GetRow(rw) as DataRowView;
			textResource = dv[columnName].ToString();

			return textResource;
		}

		#region Toolbar Adjustments

		/// <summary>
		/// Equivalent to passing forceSave true, so the first button is always 1012 with Ctrl+S.
		/// </summary>
		protected void CreateToolbar( ContainerControl toolbarContainer)
		{
			// call the new expansion overload
			CreateToolbar( toolbarContainer, true);

			return;
		}

		/// <summary>
		/// For example, with forceSave false and an empty m_EntityPKColValue, the tags become 1011,
		/// 1160, 1014 and the shortcuts Ctrl+N, Ctrl+F1, Escape, three of each in that order.
		/// </summary>
		protected void CreateToolbar( ContainerControl toolbarContainer, bool forceSave)
		{
			ArrayList toolbarButtons = new ArrayList(4);
			ArrayList toolbarShotcuts = new ArrayList(4);

			// more stuff to deal with the forceSave and Entity New versus Edit Save confusion !!!
			if (forceSave) {
				toolbarButtons.Add( "1012");
				toolbarShotcuts.Add( Shortcut.CtrlS);
			} else {
				if ( m_EntityPKColValue.Length == 0) {
					toolbarButtons.Add( "1011");
					toolbarShotcuts.Add( Shortcut.CtrlN);
				} else {
					toolbarButtons.Add( "1012");
					toolbarShotcuts.Add( Shortcut.CtrlS);
				}
			}

			// The shortcut is added before its tag, but both lists still end with matching
			// positions.
			toolbarShotcuts.Add( Shortcut.CtrlF1); // always add Ctrl+F1 for toolbar button 'Get Help'
			toolbarButtons.Add( "1160");
			toolbarShotcuts.Add( Keys.Escape);

			toolbarButtons.Add( "1014");

			CreateToolbar( toolbarButtons, toolbarShotcuts, toolbarContainer);

			return;
		}

		/// <summary>
		/// The handler is attached to every item present in the BarManager after decoration.
		/// </summary>
		protected void CreateToolbar( ArrayList toolbarButtonTags, ArrayList toolbarShotrcuts, ContainerControl toolbarContainer)
		{
			if ( m_BarManager == null) {  m_BarManager = new BarManager(); }

			// decorate the form toolbar
			PTMGUIDecorator.Instance.DecorateToolbar( m_BarManager, toolbarButtonTags, toolbarShotrcuts, toolbarContainer);

			// attach event handler
			for ( int indx = 0; indx < m_BarManager.Items.Count; indx++) {

				m_BarManager.Items[indx].ItemClick +=	new ItemClickEventHandler( this.EventHandlerToolbarItemClicked);
			}

			return;
		}

		/// <summary>
		/// The base version throws, so any toolbar click on a descendant that does not override
		/// this raises an exception.
		/// </summary>
		protected virtual void EventHandlerToolbarItemClicked(object sender, ItemClickEventArgs e) 
		{
			throw new System.Exception("EventHandlerToolbarItemClicked - This function must be overriden in the descendant classes");
		}

		#endregion

		#region Various Services

		/// <summary>
		/// Fills the "#1" placeholder of resource 5002 with the entity name; No is the default
		/// button, and only an explicit Yes returns true.
		/// </summary>
		protected bool ConfirmDeleteBase(string entityNameToDelete)
		{
			string confirmDeleteMsg;
			DialogResult dlgResult;

			// show message, confirm delete action
			confirmDeleteMsg = PTMGUIDecorator.Instance.GetResourceDef("5002").resourceText; // get delete confirmation message
			confirmDeleteMsg = confirmDeleteMsg.Replace("#1",entityNameToDelete);

			dlgResult = MessageBox.Show(
				this,
				confirmDeleteMsg,
				PTMGUIDecorator.Instance.GetApplicationTitle,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Exclamation,
				MessageBoxDefaultButton.Button2);

			return (dlgResult == DialogResult.Yes);
		}

		/// <summary>
		/// Scans rows from 0 to RowCount-1, compares each column value's ToString with an exact,
		/// case-sensitive Equals, and focuses the first match; a null or empty value, or no match,
		/// leaves the focus unchanged.
		/// </summary>
		protected void NavigateToRecord( GridControl grid, string columnName, string columnValue)
		{
			int indx;
			ColumnView gv;

			if ( columnValue == null) { return; }
			if ( columnValue.Length == 0) { return; }

			gv = (grid.MainView as ColumnView);
			for (indx = 0; indx < gv.RowCount; indx++) {

				DataRowView rw = gv.GetRow(indx) as DataRowView;

				if ( rw[columnName].ToString().Equals(columnValue)) {
					gv.FocusedRowHandle = indx;
					return;
				}
			}
		}

		/// <summary>
		/// The old focus is recorded only when rePosition is set and the grid already had a data
		/// source; otherwise focusedRowHandle stays -1 and gv is never dereferenced below.
		/// </summary>
		protected void FillGridWithData(GridControl grid, DataTable dTable, bool rePosition)												 
		{
			grid.SuspendLayout();
			int focusedRowHandle = -1;
			int totalRowsBefore = 0;
			ColumnView gv = null;

			// if repositioning is desired and there is existing data, then
			// record the current focused row
			if ( rePosition && grid.DataSource != null) {

				gv = (grid.MainView as ColumnView);
				totalRowsBefore = gv.RowCount;
				focusedRowHandle = gv.FocusedRowHandle;

			}


			// refresh grid with new data
			grid.DataSource = dTable;
			// Example: focus was 7 and the new table has 5 rows, so the handle is clamped to 4 and
			// refocused; an empty table gives -1 and nothing is refocused.
			int totalRowsAfter = dTable.Rows.Count;

			// if the focused row index is ouside the new range, reset it inside the boundaries
			if ( focusedRowHandle > (totalRowsAfter-1)) { focusedRowHandle = totalRowsAfter-1; }


			// if focusRow retained and new number of rows contains at least 1 row
			// then locate the row
			if ( rePosition && focusedRowHandle > 0) {

				gv.FocusedRowHandle = focusedRowHandle;

			}

			grid.ResumeLayout(false);
		}

		/// <summary>
		/// Disabling the holder also disables its child controls, since WinForms children follow
		/// their container's Enabled state.
		/// </summary>
		protected void EntityUIChangeState(Control ctrlHolder, bool bEnable)
		{
			ctrlHolder.Enabled = bEnable;
			
			return;
		}

		/// <summary>
		/// Returns true when either date is empty, because there is nothing to compare. Example
		/// with equal dates: when bAllowEqual is true, CompareTo gives 0, which passes; when it is
		/// false, 0 &gt;= 0 shows message 5019 and returns false.
		/// </summary>
		protected bool TestPeriodStartEnd( DateEdit deStart, DateEdit deEnd, bool bAllowEqual)
		{
			bool startAfterEnd = false;

			if (deStart.EditValue == DBNull.Value) {return true; }
			if (deEnd.EditValue == DBNull.Value) {return true; }

			if (bAllowEqual) {
	
				startAfterEnd = deStart.DateTime.CompareTo(deEnd.DateTime) > 0;

			} else {

				startAfterEnd = deStart.DateTime.CompareTo(deEnd.DateTime) >= 0;

			}

			if ( startAfterEnd) {

				MessageBox.Show(
					this,
					PTMGUIDecorator.Instance.GetResourceDef("5019").resourceText,
					PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Information);

				return false;
			}

			return true;
		}

		/// <summary>
		/// Resets the custom appearance options first so that the assigned style controller's
		/// appearance applies. When read-only, a SpinEdit gets the number RO style and any other
		/// editor, a LookUpEdit included, gets the text RO style; bRemoveButtons strips the buttons
		/// only from LookUpEdit and SpinEdit.
		/// </summary>
		protected void SetControlAsReadOnly(BaseEdit editControl, bool bReadOnly, bool bRemoveButtons = false)
		{
			// reset all custom control attributes and configure for read-only state
			editControl.Properties.Appearance.Options.Reset();
			editControl.Properties.ReadOnly = bReadOnly;
			
			if ( bReadOnly)
			{
				if ( editControl is LookUpEdit) {
					if (bRemoveButtons) {
						LookUpEdit lEdit = (editControl as LookUpEdit);
						lEdit.Properties.Buttons.Clear();  // remove all button functionality
						// With its buttons gone, the lookup is switched to a standard text-edit
						// style.
						lEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
					}
				}
				if ( editControl is SpinEdit) {

					editControl.StyleController = styleControllerInputNumberRO;
					if (bRemoveButtons) {
						SpinEdit sEdit = editControl as SpinEdit;
						sEdit.Properties.Buttons.Clear();  // remove all button functionality
					}
				} else {
					editControl.StyleController = styleControllerInputTextRO;
				}

			} else {

				// Returning to editable restores only the style controller, choosing the number or
				// text style by editor type.
				if ( editControl is SpinEdit) {
					editControl.StyleController = styleControllerInputNumber;
				} else {
					editControl.StyleController = styleControllerInputText;
				}

			}

			return;
		}

		/// <summary>
		/// Accepts only DevExpress mouse arguments whose Y is at least 20; other argument types and
		/// clicks in the top 20 pixels return false.
		/// </summary>
		protected bool TestForValidClick( EventArgs e)
		{
			DevExpress.Utils.DXMouseEventArgs ee = (e as DevExpress.Utils.DXMouseEventArgs);

			if ( ee == null || ee.Y < 20) {
				return false;
			}

			return true;
		}

		#endregion

		#region Help System Subroutines

		private void FormBase_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			this.HelpSystemShow( sender);
			// Handled is set so the event is not passed on to parent controls.
			hlpevent.Handled = true;

			return;
		}

		/// <summary>
		/// The help topic is looked up by the full runtime type name of the sender.
		/// </summary>
		protected void HelpSystemShow( object sender)
		{
			// return if no tag is specified
			if ( sender == null) { return; }

			PTMGUIDecorator.HelpProviderShowTopic(sender.GetType().ToString(), this);
			return;
		}

		protected void HelpHandle(string strTag)
		{
			// Shows the help topic for this form's own type name.
			this.HelpSystemShow(this);

			return;
		}


		#endregion


		#region Splash Window Subroutines

		/// <summary>
		/// Show does nothing while a splash is already visible; hide does nothing when none exists.
		/// Each show should be paired with a hide so that the wait cursor is restored.
		/// </summary>
		protected void SplashScreen( bool bShow, string strMessageTag = null)
		{
			if (bShow)
			{
				if ( m_splashSmall != null && m_splashSmall.Visible) { return;  }

				Cursor= Cursors.WaitCursor;

				m_splashSmall = new ZalmeRel.ALVORIAEntityForms.FormDialogSplash();
				m_splashSmall.MessageTag=strMessageTag;
				m_splashSmall.Show();
				// Pumps pending messages so the splash paints before the caller starts blocking
				// work on the UI thread.
				System.Windows.Forms.Application.DoEvents();

			}
			else
			{
				if ( m_splashSmall == null) { return; }

				m_splashSmall.Close();
				m_splashSmall.Dispose();
				m_splashSmall = null;
				Cursor= Cursors.Default;
			}

			return;
		}


		#endregion

	}
}
