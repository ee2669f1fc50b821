using System;
using System.Windows.Forms;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;

namespace ZalmeRel.PTMLicenseForms
{
	/// <summary>
	/// Start-up notice while the trial runs. OK (register now) makes DVLic open PTMLicense2;
	/// Cancel goes on with the trial. It is the PTMLicenseTrialExpired dialog under its own
	/// caption (4087), cancel button (4094) and text.
	/// </summary>
	public class PTMLicenseTrialMode : PTMLicenseTrialExpired
	{
		public PTMLicenseTrialMode()
		{
			this.Name = "PTMLicenseTrialMode";
			this.Tag = "4087";
			this.Text = "4087";
			this.Controls.Find("uiCaption2", true)[0].Tag = "4087";
			Control cancel = this.Controls.Find("simpleButtonCancel", true)[0];
			cancel.Tag = "4094";
			cancel.Text = "4094";
		}

		protected override string LicenceMessage()
		{
			// {0} is the last day of the trial, {1} the whole days left until then.
			DateTime trialEnd = Licence2Provider.Licence2Data.Lic2TrialEndDate;
			int daysLeft = Math.Max(0, (int)Math.Ceiling(trialEnd.Subtract(DateTime.Now).TotalDays));
			return String.Format(PTMGUIDecorator.Instance.GetResourceDefFormated("4089"),
				trialEnd.ToString(PTMGUIDecorator.Instance.DateFormatFull), daysLeft);
		}
	}
}
