using System;
using System.Runtime.Serialization;

namespace AlteRix.PTMUtils.PTMUtilsZip.PTMZipLib.Zip
{
	/// <summary>
	/// Represents exception conditions specific to Zip archive handling
	/// </summary>
	[Serializable]
	public class ZipException : ICSharpCode.SharpZipLib.SharpZipBaseException
	{
		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		protected ZipException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			
		}

		/// <summary>
		/// Initializes a new instance of the ZipException class.
		/// </summary>
		public ZipException()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the ZipException class with a specified error message.
		/// </summary>
		/// <param name="message">A message describing the exception.</param>
		public ZipException(string message) : base(message)
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the ZipException class with a specified error message
		/// and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">A message describing the exception.</param>
		/// <param name="exception">The exception that is the cause of the current exception. If the innerException parameter
		/// is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
		public ZipException(string message, Exception exception) : base(message, exception)
		{
		}
	}
}
