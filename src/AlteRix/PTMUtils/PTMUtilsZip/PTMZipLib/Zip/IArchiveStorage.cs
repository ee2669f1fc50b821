using System;
using System.IO;

namespace AlteRix.PTMUtils.PTMUtilsZip.PTMZipLib.Zip
{
    /// <summary>
    /// Classes supporting <see cref="ZipFile">Zip file</see> updating must implement this interface.
    /// </summary>
    /// <remarks>
    /// Storage implementations provide save and update capabilities to the <see cref="ZipFile">ZipFile Class</see>.
    /// </remarks>
	public interface IArchiveStorage
	{
        /// <summary>
        /// Gets a value indicating the <see cref="FileUpdateMode">storage mode</see> currently in use.
        /// </summary>
        FileUpdateMode UpdateMode { get; }

        /// <summary>
        /// Get a stream suitable for output when not updating within the archive.
        /// </summary>
        /// <returns>Returns the output stream.</returns>
        /// <remarks>The returned stream returned must support writing, seeking, and reading.</remarks>
        Stream GetTemporaryOutput();

        /// <summary>
        /// Convert the output from <see cref="GetTemporaryOutput">GetTemporaryOutput</see> to the final storage.
        /// </summary>
        /// <returns>Returns a <see cref="Stream">Stream</see> usable to read from the converted storage.</returns>
        /// <remarks>Calling this method must leave the storage in a consistent state.</remarks>
        Stream ConvertTemporaryToFinal();
        
        /// <summary>
        /// Make a temporary copy of the internal storage of this instance.
        /// </summary>
        /// <param name="stream">An output stream suitable for writing the active archive storage.</param>
        /// <returns>Returns a <see cref="Stream">Stream</see> usable to read from the new temporary storage.</returns>
        Stream MakeTemporaryCopy(Stream stream);

        /// <summary>
        /// Open a <see cref="Stream">stream</see> to use for the <see cref="FileUpdateMode.Direct">direct</see> update.
        /// </summary>
        /// <param name="stream">A stream for direct access to archive data.</param>
        /// <returns>Returns a <see cref="Stream"/> for updating the archive directly.</returns>
        Stream OpenForDirectUpdate(Stream stream);

        /// <summary>
        /// Dispose of resources used by this storage instance.
        /// </summary>
        void Dispose();
	}
}
