using System;
using ICSharpCode.SharpZipLib.Core;

namespace AlteRix.PTMUtils.PTMUtilsZip.PTMZipLib.Core
{
	/// <summary>
	/// Delegate for processing files.
	/// </summary>
	/// <param name="sender">The sender of the delegate (Source).</param>
	/// <param name="e">The delegated <see cref="ScanEventArgs">event args</see>.</param>
	public delegate void ProcessFileDelegate(object sender, ScanEventArgs e);
}
