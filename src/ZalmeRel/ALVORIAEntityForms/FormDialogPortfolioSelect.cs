/*
 * Shows every portfolio, joined with its owner row, in a list whose selection drives a set of
 * read-only detail fields, and makes the chosen portfolio the session's current one. The Load
 * handler styles the layout, loads and binds the data, and closes the form when no portfolio
 * exists. Only after that does it attach the list and button handlers. Ok and a double-click both
 * go through ChangeCurrentPortfolio, which may ask for a password and restores the previous
 * session portfolio if that check fails.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Dialog to select the current portfolio.
	/// </summary>
	public class FormDialogPortfolioSelect : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		private System.Windows.Forms.Panel panel1;
		private AlteRix.PTMUI.UICaption UICaption1;
		private AlteRix.PTMUI.UIPanel UIPanel1;
		/// <summary>
		/// Its SelectedIndex is used directly as a row index into m_EntityData.Tables[0], so the
		/// list order must stay the same as the table's row order.
		/// </summary>
		private DevExpress.XtraEditors.ListBoxControl listBoxControl1;
		private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraEditors.TextEdit textEdit4;
		private DevExpress.XtraEditors.CheckEdit checkEdit1;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.TextEdit textEdit3;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.TextEdit textEdit2;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
		private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls; data is loaded later, in the Load handler.
		/// </summary>
		public FormDialogPortfolioSelect()
		{
			//
			// Required for Windows Form Designer support
			//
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.UIPanel1 = new AlteRix.PTMUI.UIPanel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.UIButtonBar1 = new AlteRix.PTMUI.UIButtonBar();
			this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
			this.listBoxControl1 = new DevExpress.XtraEditors.ListBoxControl();
			this.UICaption1 = new AlteRix.PTMUI.UICaption();
			this.label4 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.panel1.SuspendLayout();
			this.UIPanel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			this.UIButtonBar1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.UIPanel1);
			this.panel1.Controls.Add(this.UICaption1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(394, 300);
			this.panel1.TabIndex = 0;
			// 
			// UIPanel1
			// 
			this.UIPanel1.BackColor = System.Drawing.Color.White;
			this.UIPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.UIPanel1.Controls.Add(this.panel2);
			this.UIPanel1.Controls.Add(this.UIButtonBar1);
			this.UIPanel1.Controls.Add(this.listBoxControl1);
			this.UIPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UIPanel1.DockPadding.All = 5;
			this.UIPanel1.Location = new System.Drawing.Point(5, 25);
			this.UIPanel1.Name = "UIPanel1";
			this.UIPanel1.Size = new System.Drawing.Size(384, 270);
			this.UIPanel1.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label5);
			this.panel2.Controls.Add(this.textEdit4);
			this.panel2.Controls.Add(this.checkEdit1);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.textEdit3);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.textEdit2);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.textEdit1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(173, 5);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(206, 229);
			this.panel2.TabIndex = 23;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(2, 155);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(213, 16);
			this.label5.TabIndex = 3;
			this.label5.Tag = "TypePortfolioOwner.PortfolioOwnerName";
			this.label5.Text = "TypePortfolioOwner.PortfolioOwnerName";
			// 
			// textEdit4
			// 
			this.textEdit4.EditValue = "TypePortfolioOwner.PortfolioOwnerName";
			this.textEdit4.Location = new System.Drawing.Point(5, 171);
			this.textEdit4.Name = "textEdit4";
			this.textEdit4.Properties.AutoHeight = false;
			this.textEdit4.Size = new System.Drawing.Size(120, 21);
			this.textEdit4.StyleController = this.styleControllerInputText;
			this.textEdit4.TabIndex = 3;
			this.textEdit4.Tag = "TypePortfolioOwner.PortfolioOwnerName";
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new System.Drawing.Point(2, 203);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = "Portfolio.DefaultP";
			this.checkEdit1.Properties.ReadOnly = true;
			this.checkEdit1.Size = new System.Drawing.Size(142, 19);
			this.checkEdit1.StyleController = this.styleControllerCheckBox;
			this.checkEdit1.TabIndex = 4;
			this.checkEdit1.Tag = "Portfolio.DefaultP";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(2, 105);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(91, 16);
			this.label3.TabIndex = 2;
			this.label3.Tag = "Portfolio.Address";
			this.label3.Text = "Portfolio.Address";
			// 
			// textEdit3
			// 
			this.textEdit3.EditValue = "Portfolio.Address";
			this.textEdit3.Location = new System.Drawing.Point(5, 121);
			this.textEdit3.Name = "textEdit3";
			this.textEdit3.Properties.AutoHeight = false;
			this.textEdit3.Size = new System.Drawing.Size(200, 21);
			this.textEdit3.StyleController = this.styleControllerInputText;
			this.textEdit3.TabIndex = 2;
			this.textEdit3.Tag = "Portfolio.Address";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(2, 55);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 16);
			this.label1.TabIndex = 1;
			this.label1.Tag = "Portfolio.Tel";
			this.label1.Text = "Portfolio.Tel";
			// 
			// textEdit2
			// 
			this.textEdit2.EditValue = "Portfolio.Tel";
			this.textEdit2.Location = new System.Drawing.Point(5, 71);
			this.textEdit2.Name = "textEdit2";
			this.textEdit2.Properties.AutoHeight = false;
			this.textEdit2.Size = new System.Drawing.Size(120, 21);
			this.textEdit2.StyleController = this.styleControllerInputText;
			this.textEdit2.TabIndex = 1;
			this.textEdit2.Tag = "Portfolio.Tel";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(2, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(79, 16);
			this.label2.TabIndex = 0;
			this.label2.Tag = "Portfolio.Name";
			this.label2.Text = "Portfolio.Name";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "Portfolio.Name";
			this.textEdit1.Location = new System.Drawing.Point(5, 26);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.AutoHeight = false;
			this.textEdit1.Size = new System.Drawing.Size(200, 21);
			this.textEdit1.StyleController = this.styleControllerInputText;
			this.textEdit1.TabIndex = 0;
			this.textEdit1.Tag = "Portfolio.Name";
			// 
			// UIButtonBar1
			// 
			this.UIButtonBar1.Controls.Add(this.simpleButtonCancel);
			this.UIButtonBar1.Controls.Add(this.simpleButtonOk);
			this.UIButtonBar1.ControlsAreHoriznontal = true;
			this.UIButtonBar1.ControlsHorizAlignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.UIButtonBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UIButtonBar1.DockPadding.Top = 4;
			this.UIButtonBar1.Location = new System.Drawing.Point(173, 238);
			this.UIButtonBar1.Name = "UIButtonBar1";
			this.UIButtonBar1.PaddingOffsetHorizontal = 8;
			this.UIButtonBar1.PaddingOffsetVertical = 5;
			this.UIButtonBar1.Size = new System.Drawing.Size(206, 27);
			this.UIButtonBar1.TabIndex = 1;
			// 
			// simpleButtonCancel
			// 
			this.simpleButtonCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonCancel.Location = new System.Drawing.Point(130, 7);
			this.simpleButtonCancel.Name = "simpleButtonCancel";
			this.simpleButtonCancel.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonCancel.StyleController = this.styleControllerButton;
			this.simpleButtonCancel.TabIndex = 6;
			this.simpleButtonCancel.Tag = "1001";
			this.simpleButtonCancel.Text = "1001";
			// 
			// simpleButtonOk
			// 
			this.simpleButtonOk.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			this.simpleButtonOk.Location = new System.Drawing.Point(46, 7);
			this.simpleButtonOk.Name = "simpleButtonOk";
			this.simpleButtonOk.Size = new System.Drawing.Size(76, 20);
			this.simpleButtonOk.StyleController = this.styleControllerButton;
			this.simpleButtonOk.TabIndex = 5;
			this.simpleButtonOk.Tag = "1000";
			this.simpleButtonOk.Text = "1000";
			// 
			// listBoxControl1
			// 
			this.listBoxControl1.Dock = System.Windows.Forms.DockStyle.Left;
			this.listBoxControl1.ItemHeight = 15;
			this.listBoxControl1.Location = new System.Drawing.Point(5, 5);
			this.listBoxControl1.Name = "listBoxControl1";
			this.listBoxControl1.Size = new System.Drawing.Size(168, 260);
			this.listBoxControl1.StyleController = this.styleControllerInputText;
			this.listBoxControl1.TabIndex = 0;
			// 
			// UICaption1
			// 
			this.UICaption1.Dock = System.Windows.Forms.DockStyle.Top;
			this.UICaption1.Image = null;
			this.UICaption1.Location = new System.Drawing.Point(5, 5);
			this.UICaption1.Name = "UICaption1";
			this.UICaption1.Size = new System.Drawing.Size(384, 20);
			this.UICaption1.TabIndex = 0;
			this.UICaption1.TabStop = false;
			this.UICaption1.Tag = "3001";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(0, 0);
			this.label4.Name = "label4";
			this.label4.TabIndex = 0;
			// 
			// FormDialogPortfolioSelect
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 300);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDialogPortfolioSelect";
			this.Tag = "3001";
			this.Text = "3001";
			this.Load += new System.EventHandler(this.FormEntityPortfolioSelect_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_EntityData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.panel1.ResumeLayout(false);
			this.UIPanel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			this.UIButtonBar1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Aplica un estilo determinado al layout 
		/// Fuente del control, textos de etiquetas (si existen), iconos, barras, etc...
		/// </summary>
		private void FormEntityPortfolioSelect_Load(object sender, System.EventArgs e)
		{
			// Aplicamos transformaciones de aspecto
			DecorateLayout();
			
			//Cargamos los datos
			if ( !LoadAndBindData() )
			{
				// LoadAndBindData has already shown the "no portfolio" message, so the dialog just
				// closes without wiring any handlers.
				Close();
				return;
			}


			// Asignamos eventos manejados
			this.listBoxControl1.SelectedIndexChanged += new System.EventHandler(this.listBoxControl1_SelectedIndexChanged);			
			// Handlers are attached after the DataSource is set, so the binding done in
			// LoadAndBindData does not run the selection handler.
			this.listBoxControl1.DoubleClick += new System.EventHandler(this.listBoxControl1_DoubleClick);
			// Both buttons share one handler, which tells them apart by their Tag values "1000"
			// and "1001".
			this.simpleButtonCancel.Click += new System.EventHandler(this.EventHandlerButtonClick);
			this.simpleButtonOk.Click += new System.EventHandler(this.EventHandlerButtonClick);

			// Asignamos propiedades de control
			// Hacemos que los controles sean ReadOnly
			SetControlAsReadOnly( textEdit1, true, true );
			SetControlAsReadOnly( textEdit2, true, true );
			SetControlAsReadOnly( textEdit3, true, true );
			SetControlAsReadOnly( textEdit4, true, true );
			// After the read-only setup, the owner field takes the same background colour as the
			// name field.
			this.textEdit4.BackColor = textEdit1.BackColor;
			this.checkEdit1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.checkEdit1.Properties.LookAndFeel.UseWindowsXPTheme = false;
		}


		/// <summary>
		///	Comprueba si existe ya la base de datos creada
		/// </summary>
		/// <returns>True si existe algún portfolio ya definido</returns>
		public bool HasProtfolioData()
		{
			// Returns true only when the joined query yields at least one row. An empty result
			// shows message 5067 and returns false.
			try
			{
				DataTable tablOut = new DataTable();
				PTMDBAccess dbAccess = new PTMDBAccess();
				// Usamos una variante de este proceso, no llamamos directamente a PTMLoad porque
				// No podemos hacer segundos "outer join" es decir un left join sobre dos tablas diferentes
				// si no devuelve exactamente un registro cada una de las tablas
				tablOut = dbAccess.TableDataLoadFreeSQL(
					@"
	select
	*
	from
		Portfolio
		left join TypePortfolioOwner
			on Portfolio.OwnerId = TypePortfolioOwner.PortfolioOwnerId
	"
					, "Portfolio"
					, null);
				
				// bReturn is true for an empty table, so the method returns its negation.
				bool bReturn = tablOut.Rows.Count == 0;
				if ( bReturn )
				{
					MessageBox.Show (this, PTMGUIDecorator.Instance.GetResourceDef ("5067").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information); 	
				}
				return !bReturn;
			}
			catch {} // Por si no estaba creada la tabla, no pasa nada
			// Reached only when the query throws; no message is shown in that case.
			return false;
		}

		/// <summary>
		/// Lee los datos de la base de datos del portfolio y los almacena dentro del propio objeto
		/// </summary>
		bool LoadAndBindData ()
		{
			// Runs the same joined query as HasProtfolioData. Returns false after showing message
			// 5067 when no rows come back.
			DataTable tablOut = new DataTable();
			PTMDBAccess dbAccess = new PTMDBAccess();
			// Usamos una variante de este proceso, no llamamos directamente a PTMLoad porque
			// No podemos hacer segundos "outer join" es decir un left join sobre dos tablas diferentes
			// si no devuelve exactamente un registro cada una de las tablas
			tablOut = dbAccess.TableDataLoadFreeSQL(
				@"
	select
	*
	from
		Portfolio
		left join TypePortfolioOwner
			on Portfolio.OwnerId = TypePortfolioOwner.PortfolioOwnerId
	"
				, "Portfolio"
				, null);
			
			
			if ( tablOut.Rows.Count == 0 )
			{
				MessageBox.Show (this, PTMGUIDecorator.Instance.GetResourceDef ("5067").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information); 
				return false;
			}
			// The joined table replaces any earlier tables, so Tables[0] is exactly the table
			// shown in the list.
			base.m_EntityData.Tables.Clear();
			base.m_EntityData.Tables.Add(tablOut);

			//Primero hacemos los bloqueos de datos.
			//Despues de enlazarlos ya no se puede hacer nada sobre el
			BindControlsToDataReadOnly();

			// Eliminamos el bind anterior y el datasource anterior
			this.listBoxControl1.DataBindings.Clear();
			// The list and m_EntityData share this same DataTable, so list item i is row i.
			// Description is the text shown, and PortfolioId is what SelectedValue returns.
			this.listBoxControl1.DataSource = tablOut;
			this.listBoxControl1.DisplayMember ="Description";
			this.listBoxControl1.ValueMember ="PortfolioId";

			return true;
		}

		/// <summary>
		/// Cambia el pporfolio actual de la sessión
		/// A partir de ese momento rango de fechas, mercados, analysis.. todo el contenido estará mirando al protfolio.
		/// </summary>
		bool ChangeCurrentPortfolio( )
		{
			// Returns true and sets DialogResult to OK only when the portfolio needs no password
			// or a valid one was entered.
			PTMCSession	session = PTMCSession.SessionInstance ;
			bool		bEnterPassword = false;

			//Leer el portfolio elegido por el usuario
			PTMCPortfolio previousPortfolio = session.Portfolio;
			// The session is switched to a provisional portfolio built from the joined row, so the
			// password check can read its password and ID.
			session.Portfolio = new PTMCPortfolio( (DataRow)m_EntityData.Tables[0].Rows[ listBoxControl1.SelectedIndex ] );

			//Comprobar si tiene password
			if ( session.Portfolio.PortfolioPass.Length != 0 )
			{
				// The login dialog runs modally over the main form and is asked about the result
				// after it closes. It is then disposed.
				FormDialogLoginPassword	frmPass	= new FormDialogLoginPassword( session.Portfolio.PortfolioPass, session.Portfolio.PortfolioID );
				frmPass.ShowDialog( PTMCSession.SessionInstance.MainForm );
				bEnterPassword = frmPass.IsValidPasswordEntered();
				frmPass.Dispose();
			}
			else
			{
				bEnterPassword = true;
			}


			//Activar portfolio seleccionado
			if ( bEnterPassword )
			{
				// On success the portfolio is read again from the Portfolio table alone, by the
				// selected PortfolioId. This replaces the provisional object built from the joined
				// row, and the first returned row is used.
				string ID = listBoxControl1.SelectedValue.ToString();
				PTMDBAccess da = new PTMDBAccess();
				DataTable tablOut = da.TableDataLoad( "Portfolio", new PTMDBParameterSimple("PortfolioId", ID), false );
				session.Portfolio	= new PTMCPortfolio( tablOut.Rows[0] );

				// The display currency comes from the PortfolioCurrency column of the joined row
				// at the selected index.
				PTMGUIDecorator.Instance.CurrentCurrency = m_EntityData.Tables[0].Rows[ listBoxControl1.SelectedIndex ]["PortfolioCurrency"].ToString();
			}
			else
			{
				// After a failed or cancelled password entry the session keeps the portfolio it
				// had before the selection.
				session.Portfolio	= previousPortfolio;
			}

			

			//Retorno
			if ( bEnterPassword ) this.DialogResult = DialogResult.OK;
			// Callers close the dialog only on true. After a failed password the dialog stays open
			// for another choice.
			return bEnterPassword;
		}

		#region Event HAndlers
		private void listBoxControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Moves the binding position of the "Portfolio" member to the selected row, so the
			// bound read-only fields show that portfolio.
			this.BindingContext[m_EntityData, "Portfolio"].Position = listBoxControl1.SelectedIndex;
		}

		private void listBoxControl1_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click acts the same as pressing Ok.
			if ( ChangeCurrentPortfolio( ) ) this.Close();
		}

		/// <summary>
		///	Método que manejador que es invocado cuando se presiona en cualquier botón de la barra
		///	de comandos.
		///	Al haber asignado al botón una función de tag que se corresponde a un ID de comando ('1000' - 'Ok')
		///	el manejador ejecuta la acción correspondiente a dicho comando.
		/// </summary>
		private void EventHandlerButtonClick ( object sender, System.EventArgs e )
		{
			// Hemos pulsado sobre un determinado control, usamos su
			// función tag para ver que control es exactamente
			DevExpress.XtraEditors.SimpleButton button = sender as DevExpress.XtraEditors.SimpleButton;
			// The designer sets Tag "1000" on Ok and "1001" on Cancel. Cancel closes without
			// touching the session, and any other tag throws.
			switch ( button.Tag.ToString() )
			{
				case "1001":			// Cancel
					this.Close();
					break;
				case "1000":			// Ok
					if ( ChangeCurrentPortfolio() ) this.Close();
					break;
				
				default:
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
			}
		} // Handler ButtonClick
	
		#endregion

	}
}
