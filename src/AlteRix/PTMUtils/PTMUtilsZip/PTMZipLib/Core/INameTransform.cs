namespace AlteRix.PTMUtils.PTMUtilsZip.PTMZipLib.Core
{
	/// <summary>
	/// INameTransform defines how file system names are transformed for use in archives, or vice versa.
	/// </summary>
	public interface INameTransform
	{
		/// <summary>
		/// Given a file name determine the transformed value.
		/// </summary>
		/// <param name="name">The name to transform.</param>
		/// <returns>The transformed file name.</returns>
		/// <remarks>No specific format is implied by the result.  The name is purely
		/// a string in this context and is always considered a file.</remarks>
		string TransformFile(string name);

		/// <summary>
		/// Given a directory name determine the transformed value.
		/// </summary>
		/// <param name="name">The name to transform.</param>
		/// <returns>The transformed directory name.</returns>
		string TransformDirectory(string name);
	}
}
