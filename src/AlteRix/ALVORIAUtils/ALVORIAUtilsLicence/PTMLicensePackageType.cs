using System;
using System.IO;
using System.Windows.Forms;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsLicence
{
    /// <summary>
    /// The package (edition) of the running program: Professional or Lite (Regular).
    /// The edition is the executable that runs: LandlordsPMR.exe is the Lite build, the
    /// Professional build is every other name (LandlordsPMP.exe).
    /// </summary>
    public class PTMLicensePackageType
    {
        public const string PTM_PACKAGE_TYPE_PRO = "1";
        public const string PTM_PACKAGE_TYPE_LITE = "2";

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
