using System;
using ICSharpCode.SharpZipLib.Core;

namespace AlteRix.PTMUtils.PTMUtilsZip.PTMZipLib.Core
{
	/// <summary>
	/// Delegate invoked during processing of files for an error that has occurred.
	/// </summary>
	/// <param name="sender">The source of the event</param>
	/// <param name="e">The event arguments.  Set <see cref="ScanFailureEventArgs.ContinueRunning">ContinueRunning</see> to continue running scanning for files.</param>
	public delegate void FileFailureDelegate(object sender, ScanFailureEventArgs e);
}
