using ICSharpCode.SharpZipLib.Core;

namespace AlteRix.PTMUtils.PTMUtilsZip.PTMZipLib.Core
{
	/// <summary>
	/// Directory processing delegate
	/// </summary>
	/// <param name="sender">The source of the event</param>
	/// <param name="e">The event arguments.</param>
	public delegate void ProcessDirectoryDelegate(object sender, DirectoryEventArgs e);
}
