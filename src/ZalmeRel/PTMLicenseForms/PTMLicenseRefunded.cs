using System;
using AlteRix.PTMUtils.PTMUtilsGUI;

namespace ZalmeRel.PTMLicenseForms
{
	/// <summary>
	/// Shown by DVLic when the registered licence was refunded; the check then refuses. It is the
	/// PTMLicenseExpired dialog under its own caption (4095) and text.
	/// </summary>
	public class PTMLicenseRefunded : PTMLicenseExpired
	{
		public PTMLicenseRefunded()
		{
			this.Name = "PTMLicenseRefunded";
			this.Tag = "4095";
			this.Text = "4095";
			this.Controls.Find("uiCaption2", true)[0].Tag = "4095";
		}

		protected override string LicenceMessage()
		{
			return PTMGUIDecorator.Instance.GetResourceDefFormated("4096");
		}
	}
}
