using System;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Dialog for one PropertyMaintenance row recording a fixture bought for a property. It is the FormEntityPropertyMaintenanceFurniture dialog under its own caption (4052), saving
	/// type "3".
	/// </summary>
	public class FormEntityPropertyMaintenanceFixxes : FormEntityPropertyMaintenanceFurniture
	{
		public FormEntityPropertyMaintenanceFixxes()
		{
			this.Name = "FormEntityPropertyMaintenanceFixxes";
			this.Tag = "4052";
			this.Text = "4052";
			this.Controls.Find("UICaption1", true)[0].Tag = "4052";
		}

		protected override string MaintenanceTypeId { get { return "3"; } }
	}
}
