/*
 * A dialog about a database migration. On Load it applies the shared layout decoration, picks its
 * message from one of two resource keys depending on a settings flag, and attaches the button
 * handlers. Either button stores the "do not show again" choice in the settings, then closes the
 * dialog with its own DialogResult.
 */
using System;

using AlteRix.ALVORIAEntity;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityForms
{
	public partial class FormDialogDatabaseMigrate : AlteRix.ALVORIAEntity.FormBaseEntity
	{
		/// <summary>
		/// Nothing here assigns components, so the null check in Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

        private AlteRix.PTMUI.UIPanel UIPanel1;
        private AlteRix.PTMUI.UIPanel UIPanel2;
        private AlteRix.PTMUI.UICaption UICaption1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private AlteRix.PTMUI.UIButtonBar UIButtonBar1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label16;

		
		public FormDialogDatabaseMigrate()
		{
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


        private void FormDialogDatabaseMigrate_Load(object sender, EventArgs e)
        {
            DecorateLayout();
            // When OldDatabaseExistRegular is set, resource "5090" replaces the text keyed by the
            // label's Tag, which the designer sets to "1202".
            if (PTMCSettingsProvider.Settings.OldDatabaseExistRegular)
            {
                this.label16.Text = PTMGUIDecorator.Instance.GetResourceDefFormated("5090");
            }
            else
            {
                this.label16.Text = PTMGUIDecorator.Instance.GetResourceDefFormated(label16.Tag.ToString());
            }

            // Both Click handlers are attached here on Load, not in InitializeComponent.
            this.simpleButtonCancel.Click += new EventHandler(simpleButtonCancel_Click);
            this.simpleButtonOk.Click += new EventHandler(simpleButtonOk_Click);

        }

        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Ticking the box turns the reminder off. OK writes the same setting, so the choice is
            // kept whichever button closes the dialog.
            PTMCSettingsProvider.Settings.DataBaseMigratedShowReminderScreen = !checkEdit1.Checked;
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            PTMCSettingsProvider.Settings.DataBaseMigratedShowReminderScreen = !checkEdit1.Checked;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

	}
}
