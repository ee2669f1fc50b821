/*
 * Shows one of six early-warning views in a single form, chosen through a tab strip whose items
 * are resource-ID strings. Each view is created only the first time its tab is chosen, docked into
 * its own panel and decorated once; later visits to the tab only reload its data. The view being
 * shown is held in m_CurrentEntity, which the toolbar refresh command and form activation both
 * reload. The load handler builds the toolbar, docks the panels, fills in the caption and then
 * shows the first view by calling the same handler the tab strip calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using AlteRix.ALVORIAEntity;
using AlteRix.PTMUI;
using AlteRix.ALVORIAUtils;
using AlteRix.PTMUtils.PTMUtilsEvents;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Summary description for FormMainEarlyWarning.
	/// </summary>
	public class FormMainEarlyWarningView : FormBaseContainer
	{
		/// <summary>
		/// Keys are the runtime type names of views that have already been decorated, so each view
		/// class is decorated only the first time it is shown; the value stored is the same string
		/// and is never read.
		/// </summary>
		System.Collections.Hashtable m_LazyDecoratedControls = new System.Collections.Hashtable(32);
		private UCEntityBase ucEarlyWarningViewExpiringTenancies1;
		private UCEntityBase ucEarlyWarningViewExpiringInsurances1;
		private UCEntityBase ucEarlyWarningViewExpiringSafetyCertificates1;
		private UCEntityBase ucEarlyWarningViewPropertyTasks1;
		private UCEntityBase ucEarlyWarningViewRents1;
		private UCEntityBase ucEarlyWarningViewFinance1;
		private UIPanel uiPanel1;
		private UIPanel uiPanel2;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private UITabPage uiTabPage1;
		private UICaption label1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel4;
		/// <summary>
		/// Holds the tag of the tab being shown; it starts empty so the first selection, "1119", is
		/// never taken for a repeat.
		/// </summary>
		string m_LastSelectedTabMain = "";
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel7;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormMainEarlyWarningView()
		{
			InitializeComponent();

			// by default it is expiring tenancies the dynamic control
			m_CurrentEntity = ucEarlyWarningViewExpiringTenancies1;

			// Each string is a resource ID that must have a matching case in
			// EventHandlerTabPageEventMain, or choosing that tab throws.
			uiTabPage1.ToolbarItemAddRange( new System.Collections.ArrayList( new string [] { 
																				  "1119", 
																				  "1120", 
																				  "1121", 
																				  "1366", 
																				  "1369",
                                                                                  "1460"}), false); // Pass false to tell to Update
			// Only highlights the first item; the Load handler calls the tab handler with "1119"
			// to create and show that view.
			uiTabPage1.ToolbarSelectedItem = "1119";
			uiTabPage1.ToolbarItemBackColor = Color.White;
			uiTabPage1.TabPageEvent += new PTMEClickEventHandler(this.EventHandlerTabPageEventMain);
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
			this.uiPanel1 = new AlteRix.PTMUI.UIPanel();
			this.uiPanel2 = new AlteRix.PTMUI.UIPanel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.uiTabPage1 = new AlteRix.PTMUI.UITabPage();
			this.label1 = new AlteRix.PTMUI.UICaption();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel7 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).BeginInit();
			this.uiPanel1.SuspendLayout();
			this.uiPanel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// uiPanel1
			// 
			this.uiPanel1.BackColor = System.Drawing.Color.White;
			this.uiPanel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel1.Controls.Add(this.uiPanel2);
			this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel1.Location = new System.Drawing.Point(5, 25);
			this.uiPanel1.Name = "uiPanel1";
			this.uiPanel1.Size = new System.Drawing.Size(732, 543);
			this.uiPanel1.TabIndex = 7;
			// 
			// uiPanel2
			// 
			this.uiPanel2.BackColor = System.Drawing.Color.White;
			this.uiPanel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.uiPanel2.Controls.Add(this.panel7);
			this.uiPanel2.Controls.Add(this.panel6);
			this.uiPanel2.Controls.Add(this.panel5);
			this.uiPanel2.Controls.Add(this.panel2);
			this.uiPanel2.Controls.Add(this.panel3);
			this.uiPanel2.Controls.Add(this.panel4);
			this.uiPanel2.Controls.Add(this.uiTabPage1);
			this.uiPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel2.DockPadding.All = 1;
			this.uiPanel2.Location = new System.Drawing.Point(0, 0);
			this.uiPanel2.Name = "uiPanel2";
			this.uiPanel2.Size = new System.Drawing.Size(732, 543);
			this.uiPanel2.TabIndex = 6;
			// 
			// panel6
			// 
			this.panel6.Location = new System.Drawing.Point(434, 154);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(100, 47);
			this.panel6.TabIndex = 13;
			// 
			// panel5
			// 
			this.panel5.Location = new System.Drawing.Point(423, 75);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(89, 44);
			this.panel5.TabIndex = 12;
			// 
			// panel2
			// 
			this.panel2.Location = new System.Drawing.Point(12, 53);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(234, 280);
			this.panel2.TabIndex = 0;
			// 
			// panel3
			// 
			this.panel3.Location = new System.Drawing.Point(285, 73);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(113, 48);
			this.panel3.TabIndex = 11;
			// 
			// panel4
			// 
			this.panel4.Location = new System.Drawing.Point(283, 150);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(126, 53);
			this.panel4.TabIndex = 11;
			// 
			// uiTabPage1
			// 
			this.uiTabPage1.BackColor = System.Drawing.Color.White;
			this.uiTabPage1.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiTabPage1.Location = new System.Drawing.Point(1, 1);
			this.uiTabPage1.Name = "uiTabPage1";
			this.uiTabPage1.Size = new System.Drawing.Size(730, 22);
			this.uiTabPage1.TabIndex = 10;
			this.uiTabPage1.ToolbarItemBackColor = System.Drawing.Color.Empty;
			this.uiTabPage1.ToolbarItemBorderColor = System.Drawing.Color.White;
			this.uiTabPage1.ToolbarItemForeColor = System.Drawing.Color.Empty;
			this.uiTabPage1.ToolbarSelectedItem = "";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Gray;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Image = null;
			this.label1.Location = new System.Drawing.Point(5, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(732, 20);
			this.label1.TabIndex = 6;
			this.label1.TabStop = false;
			this.label1.Tag = "1143";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiPanel1);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(742, 573);
			this.panel1.TabIndex = 0;
			// 
			// panel7
			// 
			this.panel7.Location = new System.Drawing.Point(340, 261);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(106, 78);
			this.panel7.TabIndex = 14;
			// 
			// FormMainEarlyWarningView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(742, 573);
			this.Controls.Add(this.panel1);
			this.Name = "FormMainEarlyWarningView";
			this.Tag = "4031";
			this.Text = "4031";
			this.Load += new System.EventHandler(this.FormMainEarlyWarning_Load);
			((System.ComponentModel.ISupportInitialize)(this.styleControllerButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputTextRO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleControllerInputNumberRO)).EndInit();
			this.uiPanel1.ResumeLayout(false);
			this.uiPanel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region FormBase implementation
		private void FormMainEarlyWarning_Load(object sender, System.EventArgs e)
		{
			PTMGUIDecorator objDecorator = PTMGUIDecorator.Instance;

			// The IDs and shortcuts pair up by position ("1015" with F5, "1160" with Ctrl+F1,
			// "1014" with Ctrl+W), and the IDs are the tags that EventHandlerToolbarItemClicked
			// switches on.
			CreateToolbar(new System.Collections.ArrayList(new string[] {"1015", "1160", "1014"} ), 		
				new System.Collections.ArrayList(new object[] { Keys.F5, Shortcut.CtrlF1, Shortcut.CtrlW } ),
				uiPanel1);

			// The six panels overlap at their designer positions; filling all of them lets
			// whichever one is visible cover the whole area below the tab strip.
			panel2.Dock = DockStyle.Fill;
			panel3.Dock = DockStyle.Fill;
			panel4.Dock = DockStyle.Fill;
			panel5.Dock = DockStyle.Fill;
			panel6.Dock = DockStyle.Fill;
			panel7.Dock = DockStyle.Fill;

			// This is a strange fix..
			// It appears that it lets the uitabpage set its height correctly
			// .. without this the uitab page doesn't stretch its heith properly
			uiTabPage1.Height += 1;
			uiTabPage1.Height -= 1;
			
			// Decorate labels
			label1.Text = objDecorator.GetResourceDef(label1.Tag.ToString()).resourceText;
			// Caption text and image both come from the resource definition named by label1's Tag,
			// "1143".
			label1.Image = objDecorator.GraphicResourceLibrary.GetImage(objDecorator.GetResourceDef(label1.Tag.ToString()));

			// Shows the first view; because m_LastSelectedTabMain is still empty, the handler does
			// not take this as a repeat and goes on to create the view.
			EventHandlerTabPageEventMain( this.uiTabPage1, new PTMEControlEventArgs( "1119" ));

            // Subscribed only after the first view exists, so every later activation of the form
            // reloads whatever view is showing.
            this.Activated += new EventHandler(FormMainEarlyWarningView_Activated);
		}

		protected override void EventHandlerToolbarItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Resource ID
			if( e.Item.Tag == null )
				return;

			try
			{
				// Tags are the resource IDs passed to CreateToolbar; a tag with no case does
				// nothing.
				switch( e.Item.Tag.ToString() )
				{
					case "1015": // F5
						if(m_CurrentEntity != null)
							m_CurrentEntity.EntityDataLoad("");
						break;

					// Help
					case "1160": // Ctrl+F1
						// Help is looked up by the form's own Tag, "4031".
						HelpHandle(this.Tag.ToString());
						break;                    

					// Exit Form
					case "1014": // Ctrl+W
						this.Close();
						break;                            
				}

			}
			catch(Exception objException)
			{
				// Any exception from these commands is shown in a message box rather than passed
				// on to the caller.
				MessageBox.Show(this, objException.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor=Cursors.Default;
			}
		}
		#endregion



		private void EventHandlerTabPageEventMain( object sender, PTMEControlEventArgs e )
		{
			UITabPage objSender = sender as UITabPage;
			bool bIsSameTab = false;
			// Choosing the tab already shown only sets its highlight again, with no reload.
			if( e.ControlTag.Equals( m_LastSelectedTabMain ) )
				bIsSameTab = true;

			// If the same tab was selected then we don't want to refresh/recreate anything..
			if( bIsSameTab )
			{
				objSender.ToolbarSelectedItem = m_LastSelectedTabMain;
				return;
			}

			// Every panel and the current view are hidden first, so exactly one panel is visible
			// once the switch below shows the chosen one.
			this.panel2.Visible = false;
			this.panel3.Visible = false;
			this.panel4.Visible = false;
			this.panel5.Visible = false;
			this.panel6.Visible = false;
			this.panel7.Visible = false;
			if(m_CurrentEntity != null)
				m_CurrentEntity.Visible = false;


			objSender.ToolbarSelectedItem = e.ControlTag.ToString();			
			m_LastSelectedTabMain = e.ControlTag;
			switch(e.ControlTag)
			{
				// Example: the first choice of "1120" shows panel3, creates the insurance view,
				// docks it in panel3 and makes it current, then LazyLoadControlRecord decorates it
				// and loads its data; a later choice of "1120" reuses the same instance and only
				// reloads.
				case "1119":
				{					
					panel2.Visible = true;
					if (null == this.ucEarlyWarningViewExpiringTenancies1)
					{
						this.ucEarlyWarningViewExpiringTenancies1 = new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningViewExpiringTenancies();						
						LazyLoadCreateControl(this.ucEarlyWarningViewExpiringTenancies1, panel2, false);
					}
					m_CurrentEntity = this.ucEarlyWarningViewExpiringTenancies1;
					break;
				}
				case "1120":
				{
					panel3.Visible = true;
					if (null == this.ucEarlyWarningViewExpiringInsurances1)
					{
						this.ucEarlyWarningViewExpiringInsurances1 = new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningViewExpiringInsurances();						
						LazyLoadCreateControl(this.ucEarlyWarningViewExpiringInsurances1, panel3, false);
					}
					m_CurrentEntity = this.ucEarlyWarningViewExpiringInsurances1;
					break;
				}

				case "1121":
				{
					panel4.Visible = true;
					if (null == this.ucEarlyWarningViewExpiringSafetyCertificates1)
					{
						this.ucEarlyWarningViewExpiringSafetyCertificates1 = new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningViewExpiringSafetyCertificates();						
						LazyLoadCreateControl(this.ucEarlyWarningViewExpiringSafetyCertificates1, panel4, false);
					}
					m_CurrentEntity = this.ucEarlyWarningViewExpiringSafetyCertificates1;
					break;
				}
				case "1366":
				{
					panel5.Visible = true;
					if (null == this.ucEarlyWarningViewPropertyTasks1)
					{
						this.ucEarlyWarningViewPropertyTasks1 = new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningViewPropertyTasks();						
						LazyLoadCreateControl(this.ucEarlyWarningViewPropertyTasks1, panel5, false);
					}
					m_CurrentEntity = this.ucEarlyWarningViewPropertyTasks1;
					break;
				}
				case "1369":
				{
					panel6.Visible = true;
					if (null == this.ucEarlyWarningViewRents1)
					{
						this.ucEarlyWarningViewRents1 = new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningViewRents();						
						LazyLoadCreateControl(this.ucEarlyWarningViewRents1, panel6, false);
					}
					m_CurrentEntity = this.ucEarlyWarningViewRents1;
					break;
				}             
				case "1460":
				{
					panel7.Visible = true;
					if (null == this.ucEarlyWarningViewFinance1)
					{
						this.ucEarlyWarningViewFinance1 = new ZalmeRel.ALVORIAEntityControls.UCEarlyWarningViewFinances();						
						LazyLoadCreateControl(this.ucEarlyWarningViewFinance1, panel7, false);
					}
					m_CurrentEntity = this.ucEarlyWarningViewFinance1;
					break;
				}           
				default:
				{
					// Reached for any tag without a case, from both the tab strip and the Load
					// handler.
					throw new Exception("What tag??? Did you changed a tag in the layout without looking here?");
				}
			}


			if(m_CurrentEntity != null)
				m_CurrentEntity.Visible = true;

			// Runs after the view is made visible, so decoration and data loading happen on a
			// control that is already shown.
			LazyLoadControlRecord();          
		}

		// Only decorates when needed
		private void LazyLoadControlRecord()
		{
			if(m_CurrentEntity == null) return;
			
			// Keyed by class name; each view class appears only once in this form, so per-class
			// tracking here matches per-instance tracking.
			string sClassName = m_CurrentEntity.GetType().ToString();			
			if(! m_LazyDecoratedControls.ContainsKey(sClassName))
			{
				// Layout is suspended while decorating and loading so it is recomputed once at
				// ResumeLayout rather than after each change.
				m_CurrentEntity.SuspendLayout();
				m_CurrentEntity.DecorateLayout();
				m_CurrentEntity.EntityDataLoad("");
				m_CurrentEntity.ResumeLayout();
				// Recorded only after decoration and loading return; if either throws, the name is
				// not added and the next selection decorates again.
				m_LazyDecoratedControls.Add(sClassName, sClassName);
			}
			else
			{
				m_CurrentEntity.EntityDataLoad("");				
			}

			// Update the Title of the Form according to the entity...
			this.Text = PTMGUIDecorator.Instance.GetResourceDef(this.Tag.ToString()).resourceText;
		}



		/// <summary>
		/// Adds the view to its panel and sets how it is placed; ucEntity is expected to be newly
		/// created and not yet in any container.
		/// </summary>
		private void LazyLoadCreateControl(UCEntityBase ucEntity, Control container, bool bFixedSize)
		{
			container.Controls.Add(ucEntity);
			ucEntity.BackColor = PTMGUIColors.COLOR_FORM_FORE;

			
			// The parameter is overwritten here, so the fixed-size branch never runs and every
			// view is docked to fill its panel.
			bFixedSize = false;
			if(bFixedSize)
			{
				// Sizes are all reosurce depdendant:
				ucEntity.Location = new System.Drawing.Point(0, 0);
				ucEntity.Size = new System.Drawing.Size(830, 375);
			}
			else
			{
				ucEntity.Dock = DockStyle.Fill;
			}			
			ucEntity.TabIndex = 0;
		}

        /// <summary>
        /// Reloads the current view whenever the form is activated; any exception is swallowed,
        /// unlike the toolbar refresh, which shows it in a message box.
        /// </summary>
        private void FormMainEarlyWarningView_Activated(object sender, EventArgs e)
        {
            try
            {
                if (m_CurrentEntity != null)
                    m_CurrentEntity.EntityDataLoad("");
            }
            catch
            {
            }
        }
	}
}
