namespace AlteRix.PTMUtils.PTMUtilsZip.PTMZipLib.Zip
{
	/// <summary>
	/// The CompressionMethod defines the allowed values for compression method
	/// in the zip file descriptor.
	/// </summary>
	public enum CompressionMethod 
	{ 
		/// <summary>
		/// A value representing an uncompressed or stored element
		/// </summary>
		Stored   = 0x0000, 

		/// <summary>
		/// A value representing a deflated element
		/// </summary>
		Deflated = 0x0008, 

		/// <summary>
		/// A value representing an 64 bit deflated
		/// </summary>
		Deflate64 = 0x0009,		

		/// <summary>
		/// A value representing a Bzip 2 compressed element
		/// </summary>
		BZip2 = 0x000b,

		/// <summary>
		/// A value representing WinZip version 9.0 AES.
		/// </summary>
		WinZipAES = 0x63,
	}

}
