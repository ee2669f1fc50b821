using System;
using System.IO;
using System.Windows.Forms;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsLicence
{
    /// <summary>
    /// The package (edition) of the running program: Professional or Lite (Regular).
    /// The edition is the executable that runs: LandlordsPMR.exe is the Lite build, the
    /// Professional build is every other name (LandlordsPMP.exe). Type "1" is the Lite (LPMR)
    /// package, as the help-desk link of PTMLicenseSuspended reports it.
    /// </summary>
    public class PTMLicensePackageType
    {
        public const string PTM_PACKAGE_TYPE_PRO = "2";
        public const string PTM_PACKAGE_TYPE_LITE = "1";

        public static string PTMCurrentPackageType
        {
            get
            {
                string exe = Path.GetFileName(Application.ExecutablePath).ToLower();
                return exe == "landlordspmr.exe" ? PTM_PACKAGE_TYPE_LITE : PTM_PACKAGE_TYPE_PRO;
            }
        }
    }
}
