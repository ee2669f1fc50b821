using System;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;

namespace ZalmeRel.PTMLicenseForms
{
	/// <summary>
	/// Shown by DVLic when a newer major version was found and the licence covers updates
	/// only up to an earlier one. It is the PTMLicenseExpired dialog under its own caption (4100) and text.
	/// </summary>
	public class PTMLicenseRenewal : PTMLicenseExpired
	{
		public PTMLicenseRenewal()
		{
			this.Name = "PTMLicenseRenewal";
			this.Tag = "4100";
			this.Text = "4100";
			this.Controls.Find("uiCaption2", true)[0].Tag = "4100";
		}

		protected override string LicenceMessage()
		{
			// {0} is the major version found online, {1} the last version the licence covers.
			return String.Format(PTMGUIDecorator.Instance.GetResourceDefFormated("4101"),
				AlteRix.PTMUtils.PTMUtilsCommon.PTMCSettingsProvider.Settings.LatestNewMajorVersion,
				Licence2Provider.Licence2Data.Lic2MaxVersionUpdate);
		}
	}
}
