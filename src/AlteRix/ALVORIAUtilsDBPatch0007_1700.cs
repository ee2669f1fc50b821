using System ;
using System . Data ;

using AlteRix.PTMUtils.PTMUtilsCommon ;
using AlteRix . ALVORIAUtils . ALVORIAUtilsLicence ;

namespace AlteRix . ALVORIAUtils . ALVORIAUtilsDBUpdater			// Do not change this namespace !!
{

	/// <summary>
	/// This class transfers old formal registered customers to license v.2.0
	/// </summary>
	///-----------------------------------------------------------------------
	///
	internal class ALVORIAUtilsDBPatch0007_1700 : ALVORIAPatch
	{

		/// <summary>
		/// The DB version this patch module brings the database to.
		/// <remarks> This field is a must in order to distinguish between DB versions.</remarks>
		/// </summary>
		///-----------------------------------------------------------------------
		///
		private decimal m_version	= 7.1700M;		// Keep unchanged

		/// <summary>
		/// Run time necessary version number
		/// </summary>
		///-----------------------------------------------------------------------
		///
		public override decimal ALVORIAPatchVersion
		{
			get { return m_version; }
		}

		/// <summary>
		/// This represents the patch module. All the memebers of this
		/// class are considered as a patch that will be applied to
		/// arrive to the newer version as stated at the header of this
		/// file.
		/// </summary>
		/// <param name="data">not used</param>
		///-----------------------------------------------------------------------
		///
		public override void ALVORIAPatchApply ( object data )
		{
			// Any failure in the licence steps is swallowed, so the upgrade carries on and the
			// patch is not reported as failed.
			try
			{
				// --------------------------------------------------------------------------
				// 1.) First things first - force new object
				// --------------------------------------------------------------------------
				Licence2Provider . LicDataSave () ;
				// Read after LicDataSave so the fields below are set on the object that was just
				// written out.
				Licence2Params l2p = Licence2Provider . Licence2Data ;

				// --------------------------------------------------------------------------
				// 2.) Set some license related fields
				// --------------------------------------------------------------------------
				if ( PTMCSettingsProvider . Settings . LicensePersonMail . Length > 0 )
				{
					// The signature and server string get placeholder values only when a licence
					// mail address exists; with an empty address they keep whatever they held.
					l2p . Lic2MD5Signature = "dummy" ;
					l2p . Lic2RawServerSideString = "dummy" ;
					// Lower-cased and trimmed so the same address typed with other casing or
					// spaces compares equal.
					l2p . Lic2MailAddress = PTMCSettingsProvider . Settings . LicensePersonMail . ToLower () . Trim () ;
				}
				// Always copied, even for users without a mail address, so every upgraded user
				// carries the trial expiry date.
				l2p . Lic2LicenseExpireDate = PTMCSettingsProvider . Settings . LicenseTrialExpirationDate ;

				// --------------------------------------------------------------------------
				// 3.) Sync it with server
				// --------------------------------------------------------------------------
				Licence2Processor l2 = new Licence2Processor () ;
				// Runs last so the server receives the fields set above.
				l2 . LicDataSyncWithServer ( false ) ;
			}
			catch
			{
			}
		}

	} // class ALVORIAUtilsDBPatch0007_1700

} // namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
