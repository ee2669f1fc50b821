using System;
using System.Drawing;
using System.Windows.Forms;
using AlteRix.PTMUtils.PTMUtilsEvents;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace AlteRix.PTMUI
{
	/// <summary>
	/// Navigation bar of the main window: one button per manager the main window opens, captioned,
	/// tool-tipped and iconed from the resource definitions. A click raises SideBarEvent with the
	/// entry's resource tag.
	/// </summary>
	public class UISideBar : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The entries, top to bottom: property, tenant, finance, tax and report managers,
		/// support, exit.
		/// </summary>
		private static readonly string[] SIDEBAR_TAGS = { "1005", "1006", "1008", "1010", "1009", "1007", "1206" };
		private const int ENTRY_HEIGHT		= 64;

		private ToolTip m_ToolTip			= new ToolTip();
		private bool m_bEntriesCreated		= false;

		public event PTMEClickEventHandler SideBarEvent;

		public UISideBar()
		{
			BackColor = PTMGUIColors.COLOR_FORM_BACK;
		}

		protected override void OnLoad( EventArgs e )
		{
			if ( !DesignMode && !m_bEntriesCreated )
				CreateEntries();
			base.OnLoad( e );
		}

		private void CreateEntries()
		{
			PTMGUIDecorator deco	= PTMGUIDecorator.Instance;
			SuspendLayout();
			// Docked controls stack from the last added, so the entries go in reversed.
			for ( int i = SIDEBAR_TAGS.Length - 1; i >= 0; i-- )
			{
				PTMGUIControl def			= deco.GetResourceDef( SIDEBAR_TAGS[ i ] );
				Button btn					= new Button();
				btn.Name					= "sideBarEntry" + def.resourceID;
				btn.Tag						= def.resourceID;
				btn.Text					= def.resourceText;
				btn.Image					= deco.GraphicResourceLibrary.GetImage( def );
				btn.TextImageRelation		= TextImageRelation.ImageAboveText;
				btn.FlatStyle				= FlatStyle.Flat;
				btn.FlatAppearance.BorderColor	= PTMGUIColors.COLOR_PANEL_BORDER;
				btn.BackColor				= PTMGUIColors.COLOR_BUTTON_BACK;
				btn.Dock					= DockStyle.Top;
				btn.Height					= ENTRY_HEIGHT;
				btn.TabIndex				= i;
				btn.Click					+= new EventHandler( Entry_Click );
				m_ToolTip.SetToolTip( btn, def.resourceTooltip );
				Controls.Add( btn );
			}
			m_bEntriesCreated = true;
			ResumeLayout( true );
		}

		private void Entry_Click( object sender, EventArgs e )
		{
			Control ctrl = sender as Control;
			if ( ctrl != null && ctrl.Tag != null )
				OnSideBarEvent( ctrl.Tag.ToString() );
		}

		protected virtual void OnSideBarEvent( string strTag )
		{
			if ( SideBarEvent != null )
				SideBarEvent( this, new PTMEControlEventArgs( strTag ) );
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
				m_ToolTip.Dispose();
			base.Dispose( disposing );
		}
	}
}
