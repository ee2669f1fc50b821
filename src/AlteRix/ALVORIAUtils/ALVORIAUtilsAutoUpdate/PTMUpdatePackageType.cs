/*
 * Defines two shared update package kinds, critical and regular, each holding the file name
 * prefixes used for the pro and lite builds.
 */
using System.Xml.Serialization;
using System.IO.Compression;
using System.Windows.Forms;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsAutoUpdate {
	public class PTMUpdatePackageType { 

		static PTMUpdatePackageType criticalUpdates;
		static PTMUpdatePackageType regularUpdates;
		string updateFilePrefixProVersion;
		string updateFilePrefixLiteVersion;

		/// <summary>
		/// Runs once before either static property is first read, so both getters return a built
		/// instance.
		/// </summary>
		static PTMUpdatePackageType() {
			criticalUpdates = new PTMUpdatePackageType("cr_lptm_pro_","cr_lptm_reg_");
			regularUpdates = new PTMUpdatePackageType("lptm_update_pro_","lptm_update_reg_");
		}


		/// <summary>
		/// Private, so callers can only use the two instances created above.
		/// </summary>
		private PTMUpdatePackageType(string updateFilePrefixProVersion, string updateFilePrefixLiteVersion) {
			this.updateFilePrefixProVersion = updateFilePrefixProVersion;
			this.updateFilePrefixLiteVersion = updateFilePrefixLiteVersion;
		}

		public static PTMUpdatePackageType CriticalUpdates {
			get {return criticalUpdates;}
		}

		public static PTMUpdatePackageType RegularUpdates {
			get {return regularUpdates;}
		}

		public string UpdateFilePrefixProVersion {
			get {return updateFilePrefixProVersion;}
		}

		public string UpdateFilePrefixLiteVersion {
			get {return updateFilePrefixLiteVersion;}
		}

	}

}
