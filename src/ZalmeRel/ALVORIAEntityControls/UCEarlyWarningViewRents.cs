/*
 * A user control that shows tenant rents for the session's portfolio in two stacked grids, each
 * with a total label: overdue rents on top, which can be hidden, and rents falling due soon below.
 * EntityDataLoad reads the portfolio's TenantRentManagement row to set displayOverdueRents and
 * displayDueRentsPeriod, then fills the grids with free SQL queries. The Load handler wires Resize
 * and the button click. Resize uses displayOverdueRents to keep the top panel at half height. The
 * button collects report parameters in a dialog and opens an overdue-rents report. Save and delete
 * do nothing.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using AlteRix.ALVORIAEntity;

using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

#endregion

namespace ZalmeRel.ALVORIAEntityControls
{
	/// <summary>
	/// Summary description for UCEarlyWarningViewRents.
	/// </summary>
	public class UCEarlyWarningViewRents : AlteRix.ALVORIAEntity.UCEntityBase
	{
		#region Ctor & Dtor

		/// <summary>
		/// The base constructor runs first, then InitializeComponent builds the child controls.
		/// </summary>
		public UCEarlyWarningViewRents()
			: base()
		{
			InitializeComponent();
		} 


		/// <summary>
		/// The designer container is disposed only on an explicit dispose; base.Dispose handles the
		/// rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the layout: Xpanel1 docked top (caption, grid, footer with button and label1), a
		/// splitter, and Xpanel3 filling the rest. Xpanel3 is added first so the top-docked
		/// controls claim their space before it fills the remainder. BeginInit/EndInit and
		/// Suspend/ResumeLayout bracket the property setting so it applies as one batch.
		/// </summary>
		private void InitializeComponent()
		{
			this.Xpanel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.simpleButtonWEdit = new DevExpress.XtraEditors.SimpleButton();
			this.label1 = new System.Windows.Forms.Label();
			this.uiCaption1 = new AlteRix.PTMUI.UICaption();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.uiCaption3 = new AlteRix.PTMUI.UICaption();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.Xpanel3 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.gridControl3 = new DevExpress.XtraGrid.GridControl();
			this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.uiCaption2 = new AlteRix.PTMUI.UICaption();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.Xpanel1.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.Xpanel3.SuspendLayout();
			this.panel6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// Xpanel1
			// 
			this.Xpanel1.Controls.Add(this.panel3);
			this.Xpanel1.Controls.Add(this.uiCaption1);
			this.Xpanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.Xpanel1.Location = new System.Drawing.Point(3, 3);
			this.Xpanel1.Name = "Xpanel1";
			this.Xpanel1.Size = new System.Drawing.Size(711, 269);
			this.Xpanel1.TabIndex = 7;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.gridControl1);
			this.panel3.Controls.Add(this.panel1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.DockPadding.Bottom = 5;
			this.panel3.DockPadding.Top = 5;
			this.panel3.Location = new System.Drawing.Point(0, 20);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(711, 249);
			this.panel3.TabIndex = 11;
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControl1.EmbeddedNavigator
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(0, 5);
			this.gridControl1.MainView = this.gridView4;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(711, 191);
			this.gridControl1.TabIndex = 17;
			this.gridControl1.Text = "gridControl1";
			// 
			// gridView4
			// 
			this.gridView4.GridControl = this.gridControl1;
			this.gridView4.Name = "gridView4";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.simpleButtonWEdit);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 196);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(711, 48);
			this.panel1.TabIndex = 14;
			// 
			// simpleButtonWEdit
			// 
			this.simpleButtonWEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonWEdit.Dock = System.Windows.Forms.DockStyle.Left;
			this.simpleButtonWEdit.Location = new System.Drawing.Point(5, 5);
			this.simpleButtonWEdit.Name = "simpleButtonWEdit";
			this.simpleButtonWEdit.Size = new System.Drawing.Size(176, 38);
			this.simpleButtonWEdit.StyleController = this.styleControllerButton;
			this.simpleButtonWEdit.TabIndex = 46;
			this.simpleButtonWEdit.Tag = "1458";
			this.simpleButtonWEdit.Text = "1458";
			this.simpleButtonWEdit.Visible = false;
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Right;
			this.label1.Location = new System.Drawing.Point(413, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(293, 38);
			this.label1.TabIndex = 14;
			this.label1.Tag = "";
			this.label1.Text = "label1";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// uiCaption1
			// 
			this.uiCaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiCaption1.Image = null;
			this.uiCaption1.Location = new System.Drawing.Point(0, 0);
			this.uiCaption1.Name = "uiCaption1";
			this.uiCaption1.Size = new System.Drawing.Size(711, 20);
			this.uiCaption1.TabIndex = 8;
			this.uiCaption1.TabStop = false;
			this.uiCaption1.Tag = "1370";
			// 
			// gridView1
			// 
			this.gridView1.GridControl = null;
			this.gridView1.Name = "gridView1";
			// 
			// uiCaption3
			// 
			this.uiCaption3.Image = null;
			this.uiCaption3.Location = new System.Drawing.Point(0, 0);
			this.uiCaption3.Name = "uiCaption3";
			this.uiCaption3.Size = new System.Drawing.Size(172, 33);
			this.uiCaption3.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(3, 272);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(711, 8);
			this.splitter1.TabIndex = 9;
			this.splitter1.TabStop = false;
			// 
			// Xpanel3
			// 
			this.Xpanel3.Controls.Add(this.panel6);
			this.Xpanel3.Controls.Add(this.uiCaption2);
			this.Xpanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Xpanel3.Location = new System.Drawing.Point(3, 280);
			this.Xpanel3.Name = "Xpanel3";
			this.Xpanel3.Size = new System.Drawing.Size(711, 230);
			this.Xpanel3.TabIndex = 10;
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.gridControl3);
			this.panel6.Controls.Add(this.panel2);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel6.DockPadding.Bottom = 5;
			this.panel6.DockPadding.Top = 5;
			this.panel6.Location = new System.Drawing.Point(0, 20);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(711, 210);
			this.panel6.TabIndex = 11;
			// 
			// gridControl3
			// 
			this.gridControl3.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControl3.EmbeddedNavigator
			// 
			this.gridControl3.EmbeddedNavigator.Name = "";
			this.gridControl3.Location = new System.Drawing.Point(0, 5);
			this.gridControl3.MainView = this.gridView3;
			this.gridControl3.Name = "gridControl3";
			this.gridControl3.Size = new System.Drawing.Size(711, 180);
			this.gridControl3.TabIndex = 17;
			this.gridControl3.Text = "gridControl3";
			// 
			// gridView3
			// 
			this.gridView3.GridControl = this.gridControl3;
			this.gridView3.Name = "gridView3";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.DockPadding.Right = 5;
			this.panel2.DockPadding.Top = 5;
			this.panel2.Location = new System.Drawing.Point(0, 185);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(711, 20);
			this.panel2.TabIndex = 16;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = System.Windows.Forms.DockStyle.Right;
			this.label2.Location = new System.Drawing.Point(671, 5);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(35, 16);
			this.label2.TabIndex = 14;
			this.label2.Tag = "";
			this.label2.Text = "label2";
			// 
			// uiCaption2
			// 
			this.uiCaption2.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiCaption2.Image = null;
			this.uiCaption2.Location = new System.Drawing.Point(0, 0);
			this.uiCaption2.Name = "uiCaption2";
			this.uiCaption2.Size = new System.Drawing.Size(711, 20);
			this.uiCaption2.TabIndex = 8;
			this.uiCaption2.TabStop = false;
			this.uiCaption2.Tag = "1371";
			// 
			// UCEarlyWarningViewRents
			// 
			this.Controls.Add(this.Xpanel3);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.Xpanel1);
			this.DockPadding.All = 3;
			this.Name = "UCEarlyWarningViewRents";
			this.Size = new System.Drawing.Size(717, 513);
			this.Tag = "1371";
			this.Load += new System.EventHandler(this.UCEarlyWarningViewRents_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.Xpanel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.Xpanel3.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region Local methods and event handlers

		private void UCEarlyWarningViewRents_Load(object sender, System.EventArgs e)
		{
			//Special logic to resize the top half of the control
			this.Resize += new EventHandler(UCEarlyWarningViewRents_Resize);
			this.simpleButtonWEdit.Click += new EventHandler(simpleButtonWEdit_Click);
		}

		/// <summary>
		/// Resizes the top panel only when the overdue grid is shown. For example, a control height
		/// of 513 gives 256 by integer division. Otherwise Xpanel1 stays hidden and Xpanel3 fills
		/// the control.
		/// </summary>
		private void UCEarlyWarningViewRents_Resize(object sender, System.EventArgs e)
		{
			if (this.displayOverdueRents)
			{
				//Only changes if we are showing the top grid
				this.Xpanel1.Height = (this.Height / 2);
			}
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a '...' SQL literal; for example,
		/// O'Neil becomes O''Neil.
		/// </summary>
		private static string EscapeSqlText(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}

		#endregion

		#region UCEntityBase Member Methods

		/// <summary>
		/// primaryKeyValue is only stored, while the queries filter by the session portfolio. Any
		/// exception is swallowed, so a failure leaves whatever was set up to that point, and
		/// finally always restores the cursor.
		/// </summary>
		public override void EntityDataLoad(string primaryKeyValue)
		{
			try
			{
				PTMDBAccess dbAccess = new PTMDBAccess();

				DataTable overdueRentNotificationParams = dbAccess.TableDataLoad
					(
					  "TenantRentManagement"
					, new PTMDBParameterSimple("PortfolioId"
					, PTMCSession.SessionInstance.Portfolio.PortfolioID)
					, false
					);

                // With no settings row, the overdue grid is hidden and the period comes from the
                // session default.
                if (overdueRentNotificationParams.Rows.Count == 0)
                {
                    this.displayOverdueRents = false;
                    this.displayDueRentsPeriod = PTMCSession.SessionInstance.DefaultDisplayDueRentsPeriod;
                }
                else
                {
                    this.displayOverdueRents = (bool)overdueRentNotificationParams.Rows[0]["DisplayOverdueRents"];
                    // Both casts unbox, so the columns must hold bool and int exactly. The int is
                    // then widened into the long field.
                    this.displayDueRentsPeriod = (int)overdueRentNotificationParams.Rows[0]["DisplayDueRentsPeriod"];
                }
				// The caption is resource 1371 formatted with the period.
				this.uiCaption2.Text = string.Format(PTMGUIDecorator.Instance.GetResourceDef("1371").resourceText, this.displayDueRentsPeriod);


				//Set the visibility of the panel containing grids
				this.Xpanel1.Visible = this.displayOverdueRents;

				//Wait...
				this.Cursor = Cursors.WaitCursor;

				//To be used in creating the new record
				m_EntityPKColValue = primaryKeyValue;

				// The overdue query runs only when its panel is visible.
				if (this.displayOverdueRents)
				{
					LoadGridEarlyWarningOverdueRentsView();
				}

				LoadGridEarlyWarningDueRents();
			}
			catch
			{}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Access-style SQL (IIF, &amp; concatenation, NOW, true/false) selects part-paid regular
		/// rents that are not bad debt and were owed before now. FFFF sums ad hoc payments by the
		/// same tenant on the same DateOwed, and these are subtracted from the amount still owed.
		/// For example, owed 500, paid 200 and ad hoc 300 gives AmountDue 0.
		/// </summary>
		private void LoadGridEarlyWarningOverdueRentsView()
		{
			string SQLScript =
				"\r\n" +
				"select\r\n" +
				"	P.PropertyName,\r\n" +
                    "	(\r\n" +
                        "		select\r\n" +
                            "			sum(TenantRent.AmountPaid)\r\n" +
                        "		from\r\n" +
                            "			TenantRent\r\n" +
                        "		where\r\n" +
                            "			TenantRent.DateOwed			= R.DateOwed\r\n" +
                            "		and TenantRent.TenantRentAdHoc	= true\r\n" +
                            "		and TenantRent.TenantId			= T.TenantId\r\n" +
                        "	) 				AS FFFF,\r\n" +
				"\r\n" +
				"	TenantRentAdHoc,\r\n" +
                    "	(T.FName & ' ' & T.LName)	AS FullName,\r\n" +
				"	T.LName,\r\n" +
				"	T.FName,\r\n" +
				"	R.DateOwed					AS RentDue,\r\n" +
				"	R.AmountOwed				AS AmountOwed,\r\n" +
                    "	(R.AmountOwed - R.AmountPaid - IIF(FFFF is NULL,0,FFFF) )	AS AmountDueTmp,\r\n" +
                    "	IIF(AmountDueTmp is NULL,0,AmountDueTmp)					AS AmountDue,\r\n" +
				"	P.PropertyImage				AS filterText,\r\n" +
				"	F.Name						AS PortfolioName,\r\n" +
				"	F.Address					AS PortfolioAddress,\r\n" +
				"	F.Tel						AS PortfolioTel,\r\n" +
				"	F.Mob						AS PortfolioMob\r\n" +
				"from\r\n" +
				"	TenantRent					AS R,\r\n" +
				"	PropertyDetail				AS P,\r\n" +
				"	Portfolio					AS F,\r\n" +
				"	Tenant						AS T\r\n" +
				"where\r\n" +
				"		P.PropertyId				= R.PropertyId\r\n" +
				"	and F.PortfolioId				= T.PortfolioId\r\n" +
				"	and F.PortfolioId				= P.PortfolioId\r\n" +
				"	and T.TenantId					= R.TenantId\r\n" +
				"	and R.AmountPaid				< R.AmountOwed\r\n" +
				"	and R.TenantRentAdHoc			= false\r\n" +
				"	and R.BadDebt					= false\r\n" +
				"	and R.DateOwed					< NOW\r\n" +
				"	and P.PortfolioId				= '{0}'\r\n" +
				"order by \r\n" +
				"	DateOwed\r\n" +
				"";

			// The portfolio id is escaped before it replaces '{0}'.
			SQLScript = string.Format(SQLScript, EscapeSqlText(PTMCSession.SessionInstance.Portfolio.PortfolioID));

			PTMDBAccess accessor = new PTMDBAccess();
			DataTable table = accessor.TableDataLoadFreeSQL(SQLScript, "TenantRent", null);
			this.FillGridWithData(gridControl1, table, true);

			// The total is formatted into label1 from resource 5112.
			decimal total = 0;
			// Rows whose AmountDue is zero are deleted from the table just passed to the grid. The
			// total adds every value, and zeros change nothing: 150, 0 and 75 give 225.
			for (int rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
			{
				decimal tmp = Convert.ToDecimal(table.Rows[rowIndex]["AmountDue"]);
				if (tmp.Equals(0m))
				{
					table.Rows[rowIndex].Delete();
				}
				total += tmp;
			}			

			//Decorate the captions
			this.label1.Text = string.Format(PTMGUIDecorator.Instance.GetResourceDef("5112").resourceText, total);
		}

		/// <summary>
		/// Rows are part-paid rents owed from now up to M.DisplayDueRentsPeriod days ahead, with
		/// the period read per portfolio through the TenantRentManagement join. A second query with
		/// the same filter sums the same amounts.
		/// </summary>
		private void LoadGridEarlyWarningDueRents()
		{
			string SQLScript = 
                "\r\n" +
				"	select \r\n" +
				"		P.PropertyName, \r\n" +
				"		T.LName,\r\n" +
				"		T.FName,\r\n" +
				"		R.DateOwed AS RentDue, \r\n" +
				"		(R.AmountOwed - R.AmountPaid) AS AmountDue\r\n" +
				"	from \r\n" +
				"		TenantRent AS R,\r\n" +
				"		PropertyDetail AS P, \r\n" +
				"		Tenant AS T,\r\n" +
				"		TenantRentManagement AS M\r\n" +
				"	where\r\n" +
				"		P.PropertyId		= R.PropertyId\r\n" +
				"		and T.TenantId		= R.TenantId\r\n" +
				"		and M.PortfolioId	= T.PortfolioId\r\n" +
				"		and T.PortfolioId	= '{0}'\r\n" +
				"		and R.AmountPaid	< R.AmountOwed\r\n" +
				"		and R.DateOwed		<= DateAdd('d', M.DisplayDueRentsPeriod, NOW)\r\n" +
				"		and R.DateOwed		>= NOW\r\n" +
				"	order by\r\n" +
				"		R.DateOwed\r\n" +
				"		";

			SQLScript = string.Format(SQLScript, EscapeSqlText(PTMCSession.SessionInstance.Portfolio.PortfolioID));

			PTMDBAccess accessor = new PTMDBAccess();
			DataTable table = accessor.TableDataLoadFreeSQL(SQLScript, "TenantRent", null);
			this.FillGridWithData(gridControl3, table, true);

			// Uses the same where clause as the grid query, so the total matches the rows shown.
			SQLScript = 
                "\r\n" +
                "	select \r\n" +
				"		sum(R.AmountOwed - R.AmountPaid) AS TotalAmountDue\r\n" +
				"	from \r\n" +
				"		TenantRent AS R,\r\n" +
				"		PropertyDetail AS P, \r\n" +
				"		Tenant AS T,\r\n" +
				"		TenantRentManagement AS M\r\n" +
				"	where\r\n" +
				"		P.PropertyId		= R.PropertyId\r\n" +
				"		and T.TenantId		= R.TenantId\r\n" +
				"		and M.PortfolioId	= T.PortfolioId\r\n" +
				"		and T.PortfolioId	= '{0}'\r\n" +
				"		and R.AmountPaid	< R.AmountOwed\r\n" +
				"		and R.DateOwed		<= DateAdd('d', M.DisplayDueRentsPeriod, NOW)\r\n" +
				"		and R.DateOwed		>= NOW\r\n" +
				"		";

			SQLScript = string.Format(SQLScript, EscapeSqlText(PTMCSession.SessionInstance.Portfolio.PortfolioID));

			table = accessor.TableDataLoadFreeSQL(SQLScript, "TenantRent", null);
			decimal total;
			// A sum over no rows yields one row holding null, which becomes a total of 0.
			if (table.Rows[0][0] == DBNull.Value) 
			{
				total = 0;
			}
			else
			{
				total = decimal.Parse(table.Rows[0][0].ToString());
			}

			//Decorate the captions
			this.label2.Text = string.Format(PTMGUIDecorator.Instance.GetResourceDef("5113").resourceText, total);
		}

		/// <summary>
		/// The view is read-only, so saving reports success without writing.
		/// </summary>
		public override bool EntityDataSave()
		{
			//Do nothing
			return true;
		}

		/// <summary>
		/// Deleting likewise reports success and does nothing.
		/// </summary>
		public override bool EntityDataDelete()
		{
			//Do nothing
			return true;
		}

		/// <summary>
		/// The base decoration runs first, then each grid's columns are set up by its name
		/// constant.
		/// </summary>
		public override void DecorateLayout()
		{
			base.DecorateLayout ();

			//Decorate the grids
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControl1, GRID_EARLY_WARNING_OVERDUE_RENTS, false);
			PTMGUIDecorator.Instance.DecorateGridAndInitColumns(this.gridControl3, GRID_EARLY_WARNING_DUE_RENTS, false);
			// The handler ignores its arguments. Calling it with nulls applies the top-panel
			// height for the current size.
			UCEarlyWarningViewRents_Resize(null, null);

			//Decorate the captions
			this.label1.Text = PTMGUIDecorator.Instance.GetResourceDef("5112").resourceText;
			// These texts are format strings; the load methods format each reload's totals from
			// the resources themselves.
			this.label2.Text = PTMGUIDecorator.Instance.GetResourceDef("5113").resourceText;
		}

		/// <summary>
		/// Keeps label1 flush with its parent's right edge; for example, Right 711 and width 293
		/// give Left 418.
		/// </summary>
		private void label1_Resize(object sender, System.EventArgs e)
		{
			this.label1.Left = this.label1.Parent.Right - this.label1.Width;
		}

		/// <summary>
		/// Same right alignment for label2.
		/// </summary>
		private void label2_Resize(object sender, System.EventArgs e)
		{
			this.label2.Left = this.label2.Parent.Right - this.label2.Width;
		}

		#endregion

		/// <summary>
		/// Shows the parameter dialog modally, then builds the overdue-rents report and opens it as
		/// an MDI child of the session main form. Cancel or a null table returns silently, an empty
		/// table shows message 4121, and any exception is shown in a message box.
		/// </summary>
		private void simpleButtonWEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				ZalmeRel.ALVORIAEntityForms.FormDialogReportOverdueRents rentsForm = new ZalmeRel.ALVORIAEntityForms.FormDialogReportOverdueRents();
				DialogResult retVal = rentsForm.ShowDialog(this);
				// The data is read before the form is disposed on the next line.
				DataTable paramDataTable = rentsForm.EntityGetData;
				rentsForm.Dispose();
				rentsForm = null;

				if (retVal != DialogResult.OK)
				{
					return;
				}

				if (paramDataTable == null)
				{
					return;
				}

				if (paramDataTable.Rows.Count == 0)
				{
					MessageBox.Show(this, PTMGUIDecorator.Instance.GetResourceDef("4121").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}


				ZalmeRel.PTMReports.ReportClasses.PTMReportBase reportObj = new ZalmeRel.PTMReports.ReportClasses.PTMReportTenantOverDueRents();
				reportObj.ReportParameter = paramDataTable;

				DataSet reportData = reportObj.ProcessReport();
				if (reportData == null)
				{
					return;
				}

				ZalmeRel.ALVORIAReports.ReportForms.FormReport childForm = new ZalmeRel.ALVORIAReports.ReportForms.FormReport();
				childForm.ReportData = reportData;
				childForm.ReportName = ZalmeRel.PTMReports.ReportClasses.PTMReportBase.REPORT_TENANT_OVERDUE_RENTS;
				childForm.MdiParent = PTMCSession.SessionInstance.MainForm;
				childForm.Show();

			}
			catch (System.Exception ex)
			{
				MessageBox.Show(this, ex.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#region Local fields and variables
		/// <summary>
		/// Passed to DecorateGridAndInitColumns to select each grid's column setup.
		/// </summary>
		private const string GRID_EARLY_WARNING_OVERDUE_RENTS = "EarlyWarningOverdueRentsView";
		private const string GRID_EARLY_WARNING_DUE_RENTS = "EarlyWarningDueRents";

		/// <summary>
		/// Set by EntityDataLoad and read by the Resize handler. It is false until data is loaded.
		/// </summary>
		private bool displayOverdueRents;
		/// <summary>
		/// Drives the due-rents caption text.
		/// </summary>
		private long displayDueRentsPeriod;
		private System.Windows.Forms.Panel panel3;
		private AlteRix.PTMUI.UICaption uiCaption1;
		private System.Windows.Forms.Panel Xpanel1;
		private AlteRix.PTMUI.UICaption uiCaption3;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel Xpanel3;
		private System.Windows.Forms.Panel panel6;
		private DevExpress.XtraGrid.GridControl gridControl3;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label2;
		private AlteRix.PTMUI.UICaption uiCaption2;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
		private DevExpress.XtraEditors.SimpleButton simpleButtonWEdit;
		#endregion

		/// <summary>
		/// The designer container, disposed in Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;

	}
}
