/*
 * Provides a base selector window that holds the state a caller needs to pick one record: a data
 * table, a grid name, a title tag, a comment tag, and a primary key column name with its chosen
 * value. The constructor runs InitializeComponent, which styles the inherited style controllers,
 * limits the window size and wires an empty Load handler. No logic here moves data between the
 * table and any grid. The properties only store or return values, so derived forms or callers
 * decide how they are used.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraCharts;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUI;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;



namespace AlteRix.ALVORIAEntity
{
	/// <summary>
	/// Summary description for FormBaseSelector.
	/// </summary>
	public class FormBaseSelector : FormBase
	{

		#region class members

		/// <summary>
		/// View's source this is actual tblViewName
		/// </summary>
		protected System.Data.DataTable m_SelectorGridData = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Name of the GridView, this is the grdManageRegistry DevX Winform object
		/// </summary>
		protected string m_SelectorGridName = "";

		/// <summary>
		/// Tag of Caption
		/// </summary>
		protected string m_SelectorTitleTag = "";

		/// <summary>
		/// Comment section
		/// </summary>
		protected string m_CommentTag = "";
		#endregion
		#region Properties

		/// <summary>
		/// The selector's title, comment and grid name are stored as tags or names; these
		/// properties only hold them and do no lookup.
		/// </summary>
		public string EntitySelectorTitleTag {
			get{return m_SelectorTitleTag;}
			set{m_SelectorTitleTag = value;}
		}

		/// <summary>
		/// The table is handed over by reference, so later changes to its rows are seen through
		/// this property; nothing in this class binds it to a grid.
		/// </summary>
		public System.Data.DataTable EntitySelectorGridSource {
			get{return m_SelectorGridData;}
			set{m_SelectorGridData = value;}
		}

		public string EntitySelectorCommentTag {
			get{return m_CommentTag;}
			set{m_CommentTag = value;}
		}

		/// <summary>
		/// The primary key column name and the selected key value use the fields of FormBase, so a
		/// caller reads the chosen record through EntitySelectorSelectedPKValue once the window
		/// closes.
		/// </summary>
		public string EntitySelectorPKColumnName {
			get{return m_EntityPKColName;}
			set{m_EntityPKColName = value;}
		}

		/// <summary>
		/// The selected key is kept as a string, whatever type the key column has.
		/// </summary>
		public string EntitySelectorSelectedPKValue {
			get{return m_EntityPKColValue;}
			set{m_EntityPKColValue = value;}
		}

		public string EntitySelectorGridName {
			get{return m_SelectorGridName;}
			set{m_SelectorGridName = value;}
		}
		#endregion
		#region constructors

		/// <summary>
		/// InitializeComponent must run here so that the styling and the Load hook are in place
		/// before the form is shown.
		/// </summary>
		public FormBaseSelector()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion
		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the designer container; the base call runs in both
			// cases so FormBase can release its own resources.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Specific workflows

		/// <summary>
		/// The style controllers are inherited from FormBase; this method only sets their colours
		/// and fonts, and keeps the window at most 750 by 550 with no minimize or maximize box.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBaseSelector));
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.SuspendLayout();
			// 
			// styleControllerButton
			// 
			this.styleControllerButton.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(213)));
			this.styleControllerButton.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(132)), ((System.Byte)(132)), ((System.Byte)(132)));
			this.styleControllerButton.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.styleControllerButton.Appearance.Options.UseBackColor = true;
			this.styleControllerButton.Appearance.Options.UseBorderColor = true;
			this.styleControllerButton.Appearance.Options.UseFont = true;
			// 
			// styleControllerCheckBox
			// 
			this.styleControllerCheckBox.Appearance.Options.UseBackColor = true;
			this.styleControllerCheckBox.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.styleControllerCheckBox.LookAndFeel.UseDefaultLookAndFeel = false;
			// 
			// styleControllerInputText
			// 
			this.styleControllerInputText.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputText.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputText.Appearance.Options.UseBackColor = true;
			this.styleControllerInputText.Appearance.Options.UseBorderColor = true;
			// 
			// styleControllerInputNumber
			// 
			this.styleControllerInputNumber.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputNumber.Appearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(236)), ((System.Byte)(236)), ((System.Byte)(236)));
			this.styleControllerInputNumber.Appearance.Options.UseBackColor = true;
			this.styleControllerInputNumber.Appearance.Options.UseBorderColor = true;
			// 
			// styleControllerInputTextRO
			// 
			this.styleControllerInputTextRO.Appearance.BackColor = System.Drawing.Color.White;
			this.styleControllerInputTextRO.Appearance.BorderColor = System.Drawing.Color.White;
			this.styleControllerInputTextRO.Appearance.ForeColor = System.Drawing.Color.Gray;
			this.styleControllerInputTextRO.Appearance.Options.UseBackColor = true;
			this.styleControllerInputTextRO.Appearance.Options.UseBorderColor = true;
			this.styleControllerInputTextRO.Appearance.Options.UseForeColor = true;
			// 
			// styleControllerInputNumberRO
			// 
			this.styleControllerInputNumberRO.Appearance.BackColor = System.Drawing.Color.White;
			this.styleControllerInputNumberRO.Appearance.BorderColor = System.Drawing.Color.White;
			this.styleControllerInputNumberRO.Appearance.ForeColor = System.Drawing.Color.Gray;
			this.styleControllerInputNumberRO.Appearance.Options.UseBackColor = true;
			this.styleControllerInputNumberRO.Appearance.Options.UseBorderColor = true;
			this.styleControllerInputNumberRO.Appearance.Options.UseForeColor = true;
			// 
			// FormBaseSelector
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(366, 258);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(750, 550);
			this.MinimizeBox = false;
			this.Name = "FormBaseSelector";
			this.Text = "FormBaseSelector";
			this.Load += new System.EventHandler(this.FormBaseSelector_Load);
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Events

		/// <summary>
		/// This handler is empty; code added here runs when the form first loads, after the
		/// constructor has finished.
		/// </summary>
		private void FormBaseSelector_Load(object sender, System.EventArgs e)
		{
			
		}
		#endregion
	}
}
