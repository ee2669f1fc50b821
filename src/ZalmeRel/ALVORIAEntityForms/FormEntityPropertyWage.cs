using System;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Dialog for one PropertyExpense row recording a wage or service cost paid for a property. It is the FormEntityPropertyOtherCost dialog under its own caption (4055), saving
	/// type "1".
	/// </summary>
	public class FormEntityPropertyWage : FormEntityPropertyOtherCost
	{
		public FormEntityPropertyWage()
		{
			this.Name = "FormEntityPropertyWage";
			this.Tag = "4055";
			this.Text = "4055";
			this.Controls.Find("UICaption1", true)[0].Tag = "4055";
		}

		protected override string ExpenseTypeId { get { return "1"; } }
	}
}
