/*
 * Shows a dialog that asks for a period, runs one rent query scoped to the session's portfolio,
 * tidies the address text of each row and returns the kept rows as a DataSet. The constructor flag
 * chooses invoice mode or receipt mode. Invoice mode filters and sorts on DateOwed, keeps
 * unsettled rows and excludes ad hoc rows. Receipt mode uses DatePaid and keeps rows with a
 * payment. Load sets the caption, the default dates, the spin range and which controls are
 * visible. The shared click handler then builds the filter from the checked radio button, queries,
 * prunes rows and sets OK or Cancel, after which the caller reads GetReportDataset.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsGUI;

using ZalmeRel.ALVORIAEntityForms;
using System.Resources;
namespace ZalmeRel.ALVORIAEntityForms
{
       /// <summary>
       /// Depends on the base form for m_EntityData, the style controllers, DecorateLayout,
       /// SpinMaxMinValue and TestPeriodStartEnd, all of which the members below use.
       /// </summary>
       public class FormDialogGlobalInvoices : AlteRix.ALVORIAEntity.FormBaseEntity
       {
#region Private Variables
              private System.Windows.Forms.Panel panel1;
              /// <summary>
              /// Stays null until a search keeps at least one row; each successful search then
              /// replaces it with a new DataSet.
              /// </summary>
              private DataSet m_reportData;
              /// <summary>
              /// Read by Load, by the click handler and in every filter and sort choice, so it must
              /// be set before the form loads.
              /// </summary>
              private bool m_is_invoice = false;
       private AlteRix.PTMUI.UIPanel uiPanel1;
              private AlteRix.PTMUI.UICaption UICaption1;
       private System.Windows.Forms.Label label3;
       /// <summary>
       /// Holds the day count for the third radio option, which is only visible in invoice mode.
       /// </summary>
       private DevExpress.XtraEditors.SpinEdit spinEditSrc;
       private System.Windows.Forms.RadioButton radioButton3;
       private System.Windows.Forms.RadioButton radioButton2;
       private System.Windows.Forms.Label label2;
       private System.Windows.Forms.RadioButton radioButton1;
       private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
       private DevExpress.XtraEditors.SimpleButton simpleButton1;
       private DevExpress.XtraEditors.SimpleButton simpleButton2;
       /// <summary>
       /// End of the date range for the first radio option.
       /// </summary>
       private DevExpress.XtraEditors.DateEdit dateEdit2;
       /// <summary>
       /// Start of the date range for the first radio option.
       /// </summary>
       private DevExpress.XtraEditors.DateEdit dateEdit1;
       private System.ComponentModel.Container components;
#endregion

              /// <summary>
              /// isInvoice selects filtering and sorting by DateOwed for invoices, or by DatePaid
              /// for receipts.
              /// </summary>
              public FormDialogGlobalInvoices(bool isInvoice) : base()
              {
                     InitializeComponent();
                     // Set after InitializeComponent but before any Load, so the Load handler
                     // wired in InitializeComponent already sees the right mode.
                     m_is_invoice = isInvoice;
              }
              


       #region Windows Form Designer generated code
       /// <summary>
       /// Clean up any resources being used.
       /// </summary>
       protected override void Dispose( bool disposing )
       {
              // Only managed components are released on an explicit dispose; the base class is
              // disposed on both paths.
              if( disposing )
              {
                     if (components != null)
                     {
                           components.Dispose();
                     }
              }
              base.Dispose( disposing );
       }
       #region Constructor, Destructor & InitializeComponent
              /// <summary>
              /// Paired BeginInit and EndInit calls, plus SuspendLayout and ResumeLayout, group the
              /// property changes so controls settle once at the end. The button Tags set here,
              /// "1000" and "1001", are what the click handler compares against.
              /// </summary>
              private void InitializeComponent()
              {
                  this.panel1 = new System.Windows.Forms.Panel();
                  this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
                  this.UICaption1 = new AlteRix.PTMUI.UICaption();
                  this.label3 = new System.Windows.Forms.Label();
                  this.spinEditSrc = new DevExpress.XtraEditors.SpinEdit();
                  this.radioButton3 = new System.Windows.Forms.RadioButton();
                  this.radioButton2 = new System.Windows.Forms.RadioButton();
                  this.label2 = new System.Windows.Forms.Label();
                  this.radioButton1 = new System.Windows.Forms.RadioButton();
                  this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
                  this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
                  this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
                  this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
                  this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
                  ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
                  ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
                  ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
                  ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
                  ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
                  ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
                  ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
                  this.panel1.SuspendLayout();
                  this.uiPanel1.SuspendLayout();
                  ((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).BeginInit();
                  this.UIButtonBar1.SuspendLayout();
                  ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
                  ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
                  this.SuspendLayout();
                  // 
                  // panel1
                  // 
                  this.panel1.Controls.Add(this.uiPanel1);
                  this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
                  this.panel1.DockPadding.All = 5;
                  this.panel1.Location = new System.Drawing.Point(0, 0);
                  this.panel1.Name = "panel1";
                  this.panel1.Size = new System.Drawing.Size(385, 216);
                  this.panel1.TabIndex = 3;
                  // 
                  // uiPanel1
                  // 
                  this.uiPanel1.BackColor = System.Drawing.Color.White;
                  this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(153)), ((byte)(153)));
                  this.uiPanel1.Controls.Add(this.UICaption1);
                  this.uiPanel1.Controls.Add(this.label3);
                  this.uiPanel1.Controls.Add(this.spinEditSrc);
                  this.uiPanel1.Controls.Add(this.radioButton3);
                  this.uiPanel1.Controls.Add(this.radioButton2);
                  this.uiPanel1.Controls.Add(this.label2);
                  this.uiPanel1.Controls.Add(this.radioButton1);
                  this.uiPanel1.Controls.Add(this.UIButtonBar1);
                  this.uiPanel1.Controls.Add(this.dateEdit2);
                  this.uiPanel1.Controls.Add(this.dateEdit1);
                  this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
                  this.uiPanel1.DockPadding.All = 1;
                  this.uiPanel1.Location = new System.Drawing.Point(5, 5);
                  this.uiPanel1.Name = "uiPanel1";
                  this.uiPanel1.Size = new System.Drawing.Size(375, 206);
                  this.uiPanel1.TabIndex = 2;
                  // 
                  // UICaption1
                  // 
                  this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
                  this.UICaption1.Image = null;
                  this.UICaption1.Location = new System.Drawing.Point(1, 1);
                  this.UICaption1.Name = "UICaption1";
                  this.UICaption1.Size = new System.Drawing.Size(373, 20);
                  this.UICaption1.TabIndex = 44;
                  this.UICaption1.TabStop = false;
                  this.UICaption1.Tag = "1473";
                  // 
                  // label3
                  // 
                  this.label3.AutoSize = true;
                  this.label3.Location = new System.Drawing.Point(166, 149);
                  this.label3.Name = "label3";
                  this.label3.Size = new System.Drawing.Size(82, 16);
                  this.label3.TabIndex = 43;
                  this.label3.Tag = "";
                  this.label3.Text = "number of days";
                  // 
                  // spinEditSrc
                  // 
                  this.spinEditSrc.EditValue = 0;
                  this.spinEditSrc.Location = new System.Drawing.Point(114, 147);
                  this.spinEditSrc.Name = "spinEditSrc";
                  this.spinEditSrc.Properties.AutoHeight = false;
                  this.spinEditSrc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
                  this.spinEditSrc.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                  this.spinEditSrc.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                  this.spinEditSrc.Properties.NullText = "0";
                  this.spinEditSrc.Size = new System.Drawing.Size(48, 21);
                  this.spinEditSrc.StyleController = this.styleControllerInputNumber;
                  this.spinEditSrc.TabIndex = 42;
                  this.spinEditSrc.Tag = "";
                  // 
                  // radioButton3
                  // 
                  this.radioButton3.Location = new System.Drawing.Point(19, 148);
                  this.radioButton3.Name = "radioButton3";
                  this.radioButton3.Size = new System.Drawing.Size(95, 19);
                  this.radioButton3.TabIndex = 41;
                  this.radioButton3.Tag = "";
                  this.radioButton3.Text = "Invoice for last";
                  this.radioButton3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                  // 
                  // radioButton2
                  // 
                  this.radioButton2.Location = new System.Drawing.Point(19, 102);
                  this.radioButton2.Name = "radioButton2";
                  this.radioButton2.Size = new System.Drawing.Size(191, 19);
                  this.radioButton2.TabIndex = 40;
                  this.radioButton2.Tag = "";
                  this.radioButton2.Text = "Everything Outstanding To Date";
                  this.radioButton2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                  // 
                  // label2
                  // 
                  this.label2.AutoSize = true;
                  this.label2.Location = new System.Drawing.Point(252, 59);
                  this.label2.Name = "label2";
                  this.label2.Size = new System.Drawing.Size(14, 16);
                  this.label2.TabIndex = 39;
                  this.label2.Tag = "";
                  this.label2.Text = "to";
                  // 
                  // radioButton1
                  // 
                  this.radioButton1.Checked = true;
                  this.radioButton1.Location = new System.Drawing.Point(19, 56);
                  this.radioButton1.Name = "radioButton1";
                  this.radioButton1.Size = new System.Drawing.Size(133, 19);
                  this.radioButton1.TabIndex = 0;
                  this.radioButton1.TabStop = true;
                  this.radioButton1.Tag = "";
                  this.radioButton1.Text = "Enter date range from";
                  this.radioButton1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                  // 
                  // UIButtonBar1
                  // 
                  this.UIButtonBar1.Controls.Add(this.simpleButton1);
                  this.UIButtonBar1.Controls.Add(this.simpleButton2);
                  this.UIButtonBar1.ControlsAreHoriznontal = true;
                  this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
                  this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
                  this.UIButtonBar1.DockPadding.Right = 5;
                  this.UIButtonBar1.Location = new System.Drawing.Point(1, 172);
                  this.UIButtonBar1.Name = "UIButtonBar1";
                  this.UIButtonBar1.PaddingOffsetHorizontal = 8;
                  this.UIButtonBar1.PaddingOffsetVertical = 5;
                  this.UIButtonBar1.Size = new System.Drawing.Size(373, 33);
                  this.UIButtonBar1.TabIndex = 30;
                  // 
                  // simpleButton1
                  // 
                  this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
                  this.simpleButton1.Location = new System.Drawing.Point(292, 5);
                  this.simpleButton1.Name = "simpleButton1";
                  this.simpleButton1.Size = new System.Drawing.Size(76, 22);
                  this.simpleButton1.StyleController = this.styleControllerButton;
                  this.simpleButton1.TabIndex = 41;
                  this.simpleButton1.Tag = "1001";
                  this.simpleButton1.Text = "1001";
                  // 
                  // simpleButton2
                  // 
                  this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
                  this.simpleButton2.Location = new System.Drawing.Point(203, 5);
                  this.simpleButton2.Name = "simpleButton2";
                  this.simpleButton2.Size = new System.Drawing.Size(76, 22);
                  this.simpleButton2.StyleController = this.styleControllerButton;
                  this.simpleButton2.TabIndex = 42;
                  this.simpleButton2.Tag = "1000";
                  this.simpleButton2.Text = "1000";
                  // 
                  // dateEdit2
                  // 
                  this.dateEdit2.EditValue = new System.DateTime(2008, 2, 28, 0, 0, 0, 0);
                  this.dateEdit2.Location = new System.Drawing.Point(271, 54);
                  this.dateEdit2.Name = "dateEdit2";
                  this.dateEdit2.Properties.AutoHeight = false;
                  this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
                  this.dateEdit2.Size = new System.Drawing.Size(94, 21);
                  this.dateEdit2.StyleController = this.styleControllerInputText;
                  this.dateEdit2.TabIndex = 11;
                  this.dateEdit2.Tag = "";
                  // 
                  // dateEdit1
                  // 
                  this.dateEdit1.EditValue = new System.DateTime(2008, 2, 28, 0, 0, 0, 0);
                  this.dateEdit1.Location = new System.Drawing.Point(153, 54);
                  this.dateEdit1.Name = "dateEdit1";
                  this.dateEdit1.Properties.AutoHeight = false;
                  this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
                  this.dateEdit1.Size = new System.Drawing.Size(94, 21);
                  this.dateEdit1.StyleController = this.styleControllerInputText;
                  this.dateEdit1.TabIndex = 1;
                  this.dateEdit1.Tag = "";
                  // 
                  // FormDialogGlobalInvoices
                  // 
                  this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                  this.ClientSize = new System.Drawing.Size(385, 216);
                  this.Controls.Add(this.panel1);
                  this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                  this.MaximizeBox = false;
                  this.MinimizeBox = false;
                  this.Name = "FormDialogGlobalInvoices";
                  this.Tag = "4082";
                  this.Text = "4082";
                  this.Load += new System.EventHandler(this.FormDialogGlobalInvoices_Load);
                  ((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
                  ((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
                  ((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
                  ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
                  ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
                  ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
                  ((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
                  this.panel1.ResumeLayout(false);
                  this.uiPanel1.ResumeLayout(false);
                  ((System.ComponentModel.ISupportInitialize)(this.spinEditSrc.Properties)).EndInit();
                  this.UIButtonBar1.ResumeLayout(false);
                  ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
                  ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
                  this.ResumeLayout(false);

              }
              #endregion
       #endregion


              /// <summary>
              /// Runs once when the form first loads, so the button handlers are attached here
              /// exactly once rather than in the designer code.
              /// </summary>
              private void FormDialogGlobalInvoices_Load(object sender, System.EventArgs e)
              {
                  // The caption Tag is switched between receipt and invoice before DecorateLayout
                  // runs, which lets the decorator pick up the chosen value.
                  this.UICaption1.Tag = "1478";
                     // Only invoice mode overrides the receipt value set just above, so the
                     // caption has exactly one of the two values before decoration.
                     if (m_is_invoice)
                     {
                     this.UICaption1.Tag = "1477";
                     }

                     this.DecorateLayout();


                     // These values replace the dates fixed in the designer: the default range is
                     // one month back up to now.
                     this.dateEdit1.EditValue = DateTime.Now.AddMonths(-1);
                     // The time of day kept here does not matter, because only the year, month and
                     // day reach the query.
                     this.dateEdit2.EditValue = DateTime.Now;

                     // This limits the "last days" spin to 1 to 730.
                     this.SpinMaxMinValue(this.spinEditSrc, 1, 730, false);
                     // Neither button has a DialogResult set in the designer, so clicking does not
                     // close the form on its own; the handler decides.
                     this.simpleButton1.Click += new System.EventHandler(this.simpleButton_Click);
                     this.simpleButton2.Click += new System.EventHandler(this.simpleButton_Click);

                     // Hiding the third option leaves receipts with only the date range or
                     // everything to date.
                     this.radioButton3.Visible = m_is_invoice;
                     this.spinEditSrc.Visible = m_is_invoice;
                     this.label3.Visible = m_is_invoice;
                     // Without the invoice-only "last days" row, the form is shortened to 195 to
                     // hide the empty space.
                     if (!m_is_invoice)
                        {
                        this.Height = 195;
                        }
              }
              /// <summary>
              /// Returns the DataSet built by the last search that kept rows, or null if none has.
              /// </summary>
              public DataSet GetReportDataset()
              {
                     return m_reportData;
              }

              private void simpleButton_Click(object sender, System.EventArgs e)
              {
                     // Replaced straight away by the query template, so this initial value is
                     // never used.
                     string sql = "";

                            // Addresses are joined with "] " or ", " between parts; "]" marks a
                            // line break that the loop below collapses and later turns into CRLF.
                            // {0} takes the period filter and {1} the sort column, both filled in
                            // by String.Format before the query runs.
                            sql = @"
select
	Tenant.TenantId,
	PropertyDetail.PropertyId,
	TenantRentId,
	AddressId,
	DateOwed 										as RDateOwed,
	DatePaid 										as DatePaid,
	IIF(AmountOwed is NULL, 0, AmountOwed)			as RAmountOwed,
	IIF(AmountPaid is NULL, 0, AmountPaid)			as AmountPaid,
	(
		select
			IIF(sum(AmountPaid) is NULL, 0, sum(AmountPaid))
		from
			TenantRent as TR,
			TenantRentAdHoc
		where
			TenantRentAdHocRentIdDetail = TR.TenantRentId
		and TenantRentAdHocRentIdMaster = TenantRent.TenantRentId
	)												as sumAdHocs,
									
	(
		RAmountOwed - 
		AmountPaid - 
		sumAdHocs
	)												as RAmountDue,

	Portfolio.Name									as LandlordsName,
	
	(
		Portfolio.Address		& '] ' & 
		Portfolio.Town			& ', ' & 
		Portfolio.City			& '] ' & 
		Portfolio.County		& '] ' & 
		Portfolio.PostCode)							as LandlordsAddr,

	Portfolio.Tel									as LandlordsTel,
	Portfolio.Mob									as LandlordsMoble,

	(
	Tenant.Fname & ' ' &
	Tenant.Lname )									as TenantName,
	PropertyDetail.PropertyName						as PropertyName,
	(
	select 
		line1		& '] ' & 
		line2		& ', ' & 
		City		& '] ' & 
		County		& '] ' & 
		PostCode
	from
		Address
	where 
		PropertyDetail.AddressId 
			= Address.AddressId
	)												as PropertyAddress,
	(NOW())											as curDate,
	Tenant.TenantId & PropertyDetail.PropertyId		as groupId
from
	TenantRent,
	Tenant,
	PropertyDetail,
	Portfolio
where 
	TenantRent.TenantId			= Tenant.TenantId
and TenantRent.PropertyId		= PropertyDetail.PropertyId
and Tenant.PortfolioId			= Portfolio.PortfolioId
and PropertyDetail.PortfolioId	= Portfolio.PortfolioId
and Portfolio.PortfolioId		= '" + Convert.ToString(AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioID).Replace("'", "''") + @"'
{0}
order by
	Tenant.TenantId,
	PropertyDetail.PropertyId,
	({1})";
                            // Filled with the period filter for the checked option. If no branch
                            // assigns it, {0} adds no period condition.
                            string str = "";
                            // Both buttons share this handler, and the Tag set in
                            // InitializeComponent decides which branch runs.
                            string dbg = ((DevExpress.XtraEditors.SimpleButton)sender).Tag.ToString();
                     // Only "1000" runs the search path. A Tag that is neither "1000" nor "1001"
                     // returns without any effect.
                     if (dbg.Equals("1000"))
                     {
                            if (radioButton1.Checked)
                            {
                                   // If the range check fails, the dialog stays open with no query
                                   // run.
                                   if (!TestPeriodStartEnd(dateEdit1, dateEdit2, true))
                                   {
                                          return;
                                   }
                                   DateTime d1 = dateEdit1.DateTime;
                                   DateTime d2 = dateEdit2.DateTime;
                                   if (m_is_invoice)
                                   {
                                          str = @" 
							and DateOwed >= DATESERIAL({0},{1},{2})
							and DateOwed <= DATESERIAL({3},{4},{5}) ";
                                   }else{
                                          str = @" 
							and DatePaid >= DATESERIAL({0},{1},{2})
							and DatePaid <= DATESERIAL({3},{4},{5}) ";
                                   }
                                   // DATESERIAL is built from the separate year, month and day
                                   // numbers, so the time of day and the locale date format do not
                                   // reach the query. Both ends are inclusive.
                                   str = String.Format(str, d1.Year, d1.Month, d1.Day, d2.Year, d2.Month, d2.Day).Trim();
                                   
                            }
                            // These are separate ifs rather than else-ifs, but the radio buttons
                            // share one panel and exclude each other, so only one branch assigns
                            // str.
                            if (radioButton2.Checked)
                            {
                                   if (m_is_invoice)
                                   {
                                          // NOW() is evaluated by the database and includes the
                                          // time, so rows dated later today or in the future fall
                                          // outside.
                                          str = " and DateOwed <= NOW() ";
                                   }else{
                                          str = " and DatePaid <= NOW() ";
                                   }
                            }
                            if (radioButton3.Checked)
                            {
                                   // The spin value counts days back from now. For example, 30 on
                                   // 15 March gives a lower bound of 14 February at midnight.
                                   DateTime d = DateTime.Now.AddDays(Convert.ToDouble(spinEditSrc.Value) * (-1));
                                   // The lower bound uses only the date part of d, while the upper
                                   // bound is the database's current moment.
                                   if (m_is_invoice)
                                   {
                                          str = @" 
							and DateOwed >= DATESERIAL({0},{1},{2})
							and DateOwed <= NOW() ";
                                   }else{
                                          str = @" 
							and DatePaid >= DATESERIAL({0},{1},{2})
							and DatePaid <= NOW() ";
                                   }

                                   // Only three placeholders exist in this template, so only the
                                   // lower bound's parts are passed.
                                   str = String.Format(str, d.Year, d.Month, d.Day).Trim();
                            }
							// Only invoices exclude rows flagged TenantRentAdHoc. This is appended
							// after the period filter, so it applies whichever radio button is
							// checked.
							if(m_is_invoice)
							{
								// The leading space keeps this condition separate from the period
								// text it follows, which was trimmed.
								str += " and TenantRent.TenantRentAdHoc = 0 ";
							}

                            string order = "";
                            // The same column as the filter sorts rows within each tenant and
                            // property pair, after the two id columns.
                            if (m_is_invoice)
                            {
                                   order = " DateOwed ";
                            } else {
                                   order = " DatePaid ";
                            }
                               
                            // Fills {0} with the period and ad hoc conditions and {1} with the
                            // date column. The portfolio id was concatenated earlier with single
                            // quotes doubled, so it stays inside its quoted literal.
                            sql = String.Format(sql, str, order);
                            // The dialog is hidden and DoEvents runs so the screen repaints before
                            // the blocking query starts.
                            this.Visible = false;

                            Application.DoEvents();

                            // A new data access object is made for each search.
                            PTMDBAccess o = new PTMDBAccess();
                            // The query already returns RAmountDue, but the pruning below
                            // recomputes the balance from the three raw amounts.
                            DataTable dtb = o.TableDataLoadFreeSQL(sql, "TenantRent", null);
                            // Delete() on a loaded row only marks it as deleted, and the row stays
                            // in Rows until AcceptChanges. That keeps indexes stable inside this
                            // loop, so later rows are not skipped.
                            for (int i = 0; i < dtb.Rows.Count; i++)
                            {
                                   // Each amount column is wrapped in IIF(... is NULL, 0, ...) by
                                   // the query, so these conversions receive 0 rather than DBNull
                                   // for blank amounts.
                                   decimal AmountPaid = Convert.ToDecimal(dtb.Rows[i]["AmountPaid"]);
                                   // Holds the raw owed amount, which is compared with the
                                   // payments further down.
                                   decimal AmountOwed = Convert.ToDecimal(dtb.Rows[i]["RAmountOwed"]);
                                   // The total of ad hoc payments linked to this row, from the
                                   // correlated subquery.
                                   decimal Adhocs = Convert.ToDecimal(dtb.Rows[i]["sumAdHocs"]);

                                   // ToString on a DBNull value gives an empty string, so a
                                   // property with no matching Address row leads to an empty
                                   // address rather than an exception.
                                   string lorAddr = dtb.Rows[i]["LandlordsAddr"].ToString();
                                   string proAddr = dtb.Rows[i]["PropertyAddress"].ToString();
                                   // Five passes of the same replacements shrink runs left by
                                   // empty address parts, since one pass only halves them. For
                                   // example "A] ] ] B" becomes "A]B" over the passes.
                                   for (int ii = 0; ii < 5; ii++)
                                   {
                                          proAddr = proAddr.Replace("    ", " ");
                                          proAddr = proAddr.Replace("  ", " ");
                                          proAddr = proAddr.Replace("] ]", "] ").Trim();
                                          proAddr = proAddr.Replace("]]", "]");
                                          proAddr = proAddr.Replace("] ", "]");
                                          proAddr = proAddr.Replace(" ]", "]");

                                          lorAddr = lorAddr.Replace("    ", " ");
                                          lorAddr = lorAddr.Replace("  ", " ");
                                          lorAddr = lorAddr.Replace("] ]", "] ").Trim();
                                          lorAddr = lorAddr.Replace("] ", "]");
                                          lorAddr = lorAddr.Replace(" ]", "]");
                                          lorAddr = lorAddr.Replace("]]", "]");
                                   }
                                   // Leading or trailing "]" markers would otherwise turn into
                                   // blank first or last lines.
                                   proAddr = proAddr.Trim("]".ToCharArray());
                                   // Trimming with a character array removes every leading and
                                   // trailing "]", not just one.
                                   lorAddr = lorAddr.Trim("]".ToCharArray());

                                   if (proAddr == "]")
                                   {
                                          proAddr = "";
                                   }
                                   if (lorAddr == "]")
                                   {
                                          lorAddr = "";
                                   }
                                   // Any remaining marker becomes a line break, so each address
                                   // part that was not empty ends up on its own line.
                                   lorAddr = lorAddr.Replace("]", "\r\n");
                                   proAddr = proAddr.Replace("]", "\r\n");

                                   // This removes the commas left at line edges once the markers
                                   // become line breaks, for example "Town\r\n, City" becomes
                                   // "Town\r\nCity".
                                   proAddr = proAddr.Replace("\r\n,", "\r\n");
                                   lorAddr = lorAddr.Replace("\r\n,", "\r\n");


                                   // This removes commas left at the end of a line, for example
                                   // "Town,\r\nCounty" becomes "Town\r\nCounty".
                                   proAddr = proAddr.Replace(",\r\n", "\r\n");
                                   lorAddr = lorAddr.Replace(",\r\n", "\r\n");

                                   // This removes a space left at the start of a line after a
                                   // marker is turned into a break.
                                   proAddr = proAddr.Replace("\r\n ", "\r\n");
                                   lorAddr = lorAddr.Replace("\r\n ", "\r\n");

                                   // The cleaned text is written back before the keep or drop
                                   // decision, so it is the value any kept row carries into the
                                   // report.
                                   dtb.Rows[i]["PropertyAddress"] = proAddr;
                                   dtb.Rows[i]["LandlordsAddr"] = lorAddr;

                                   if (m_is_invoice)
                                   {
                                          // For an invoice, a row is kept unless the amount owed
                                          // exactly equals the amount paid plus the ad hoc
                                          // payments. Overpaid rows, where the result is below
                                          // zero, are kept as well.
                                          if ((AmountOwed - (AmountPaid + Adhocs)) == 0)
                                          {
                                                 // For example, owed 500, paid 300 and ad hocs 200
                                                 // give 0, so the row is dropped. Owed 500 with 300
                                                 // paid gives 200, so it stays.
                                                 dtb.Rows[i].Delete();
                                          }
                                   }else{
                                          // For a receipt, rows with no payment, or a negative
                                          // one, are dropped.
                                          if (AmountPaid <= 0)
                                          {
                                                 // Marking rather than removing keeps i pointing at
                                                 // the next unvisited row on the following pass.
                                                 dtb.Rows[i].Delete();
                                          }
                                   }
                                   
                            }
                            // This drops the rows marked in the loop, so the empty-result check
                            // and the returned table count only the rows that are kept.
                            dtb.AcceptChanges();
                            // With no rows left, the dialog returns to view with the result unset,
                            // and the user can pick another period.
                            if (dtb.Rows.Count == 0)
                            {
                                   // A DialogResult of None keeps the form from closing, so the
                                   // dialog stays usable for another try.
                                   this.DialogResult = DialogResult.None;
                                   // The form becomes visible again before the message box opens,
                                   // so the box has a shown owner.
                                   this.Visible = true;
                                   MessageBox.Show(this, "No data for the selected period found.",
                                          PTMGUIDecorator.Instance.GetApplicationTitle,
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Information);
                                   return;
                            }

                            // Each successful search builds a new DataSet holding the filtered
                            // table, so no earlier result is reused.
                            m_reportData = new DataSet();
                            m_reportData.Tables.Add(dtb);


                            // Callers should read GetReportDataset only after an OK result; it
                            // stays null until a search returns rows.
                            this.DialogResult = DialogResult.OK;
                            // DialogResult is set before Close, so whoever shows the dialog sees
                            // OK once it closes.
                            this.Close();
                     }
                     if (dbg.Equals("1001"))
                     {
                            // On Cancel, m_reportData is left as it was and no query runs.
                            this.DialogResult = DialogResult.Cancel;
                            this.Close();
                     }
                     

              }


       }
}
