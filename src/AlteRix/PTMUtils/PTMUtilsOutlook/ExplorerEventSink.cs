/*
 * Receives Outlook explorer callbacks through UCOMIExplorerEvents and passes each one on through
 * RaiseEvent under its own key object. The two Before callbacks build cancellable event args and
 * raise them with Sender. They then copy the handlers' Cancel choice back to the caller through
 * the ref parameter.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AlteRix.PTMUtils.PTMUtilsOutlook
{
	/// <summary>
	/// ClassInterfaceType.None stops COM from generating a class interface, so COM clients see only
	/// the implemented interfaces.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class ExplorerEventSink : ComEventSink, UCOMIExplorerEvents
	{
		internal const string InterfaceID = "0006304F-0000-0000-C000-000000000046";

		/// <summary>
		/// Each key is a separate object used only for its identity when raising, so no two keys
		/// match.
		/// </summary>
		private static readonly object ActivatedEvent = new object();
		private static readonly object ClosedEvent = new object();
		private static readonly object DeactivatedEvent = new object();
		private static readonly object FolderSwitchEvent = new object();
		private static readonly object BeforeFolderSwitchEvent = new object();
		private static readonly object SelectionChangeEvent = new object();
		private static readonly object ViewSwitchEvent = new object();
		private static readonly object BeforeViewSwitchEvent = new object();

		public void Activated()
		{
			RaiseEvent(ActivatedEvent);
		}

		public void Closed()
		{
			RaiseEvent(ClosedEvent);
		}

		public void Deactivated()
		{
			RaiseEvent(DeactivatedEvent);
		}

		public void FolderSwitch()
		{
			RaiseEvent(FolderSwitchEvent);
		}

		public void SelectionChange()
		{
			RaiseEvent(SelectionChangeEvent);
		}

		public void ViewSwitch()
		{
			RaiseEvent(ViewSwitchEvent);
		}

		public void BeforeFolderSwitch(object newFolder, ref bool cancel)
		{
			// The raw folder is wrapped as MAPIFolder, and the using block disposes it once the
			// handlers return, so a handler should not keep NewFolder after the call.
			using (MAPIFolder folder = (MAPIFolder)COMWrapper.Wrap(newFolder, typeof(MAPIFolder)))
			{
				BeforeFolderSwitchEventArgs e = new BeforeFolderSwitchEventArgs(folder);
				RaiseEvent(BeforeFolderSwitchEvent, Sender, e);
				// CancelEventArgs starts with Cancel false, so the switch goes ahead unless a
				// handler sets it.
				cancel = e.Cancel;
			}
		}

		public void BeforeViewSwitch(string newView, ref bool cancel)
		{
			BeforeViewSwitchEventArgs e = new BeforeViewSwitchEventArgs(newView);
			RaiseEvent(BeforeViewSwitchEvent, Sender, e);
			cancel = e.Cancel;
		}
	}

	public class BeforeFolderSwitchEventArgs : CancelEventArgs
	{
		private MAPIFolder _newFolder;

		public BeforeFolderSwitchEventArgs(MAPIFolder newFolder)
		{
			_newFolder = newFolder;
		}

		public MAPIFolder NewFolder
		{
			get { return _newFolder; }
		}
	}

	public class BeforeViewSwitchEventArgs : CancelEventArgs
	{
		private string _newView;

		public BeforeViewSwitchEventArgs(string newView)
		{
			_newView = newView;
		}

		public string NewView
		{
			get { return _newView; }
		}
	}
}
