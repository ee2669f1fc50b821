using System;
using System.Windows.Forms;
using AlteRix.PTMUtils.PTMUtilsEvents;

namespace AlteRix.PTMUI
{
	/// <summary>
	/// Navigation bar of the main window.
	/// </summary>
	public class UISideBar : System.Windows.Forms.UserControl
	{
		public event PTMEClickEventHandler SideBarEvent;

		protected virtual void OnSideBarEvent( string strTag )
		{
			if ( SideBarEvent != null )
				SideBarEvent( this, new PTMEControlEventArgs( strTag ) );
		}
	}
}
