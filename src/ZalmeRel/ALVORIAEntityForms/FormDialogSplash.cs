using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalmeRel.ALVORIAEntityForms
{
	/// <summary>
	/// Small modeless window shown while the program works, with a message from ptm_cfg.xml.
	/// </summary>
	public class FormDialogSplash : System.Windows.Forms.Form
	{
		private string m_MessageTag = null;

		public FormDialogSplash()
		{
		}

		public string MessageTag
		{
			set { m_MessageTag = value; }
		}
	}
}
