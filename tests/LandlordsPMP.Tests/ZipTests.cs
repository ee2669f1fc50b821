/*
 * Checks that the zip library's ZipException derives from SharpZipLib's base exception and keeps
 * the message and inner exception it was built with.
 */
using System;
using System.IO;
using AlteRix.PTMUtils.PTMUtilsZip.PTMZipLib.Zip;
using Xunit;

namespace LandlordsPMP.Tests
{
    public class ZipTests
    {
        [Fact]
        public void ZipExceptionIsTheZipLibraryBaseException()
        {
            Exception e = new ZipException("bad entry", new IOException("disk"));
            Assert.IsAssignableFrom<ICSharpCode.SharpZipLib.SharpZipBaseException>(e);
            Assert.Equal("bad entry", e.Message);
            Assert.IsType<IOException>(e.InnerException);
        }
    }
}
