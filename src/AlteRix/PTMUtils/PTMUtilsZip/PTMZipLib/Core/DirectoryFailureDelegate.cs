using System;
using ICSharpCode.SharpZipLib.Core;

namespace AlteRix.PTMUtils.PTMUtilsZip.PTMZipLib.Core
{
	/// <summary>
	/// Delegate invoked during processing of directories when failures occur. This delegate <b>MUST NOT</b>throw exceptions.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">The event arguments.  Set <see cref="ScanFailureEventArgs.ContinueRunning">ContinueRunning</see> on these to abort execution.</param>
	public delegate void DirectoryFailureDelegate(object sender, ScanFailureEventArgs e);
}
