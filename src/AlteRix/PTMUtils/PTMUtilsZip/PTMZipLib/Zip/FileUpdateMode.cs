namespace AlteRix.PTMUtils.PTMUtilsZip.PTMZipLib.Zip
{
	/// <summary>
	/// FileUpdateMode determines how updates are performed.
	/// </summary>
	public enum FileUpdateMode
	{
		/// <summary>
		/// Perform all updates on temporary files ensuring that the original file is saved.
		/// </summary>
		Safe,

		/// <summary>
		/// Update the archive directly, which is faster but less safe.
		/// </summary>
		Direct
	}
}
