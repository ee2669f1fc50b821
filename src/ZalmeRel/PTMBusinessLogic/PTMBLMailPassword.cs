/*
 * Asks a remote licensing service to send the portfolio password to the registered mail address.
 * Only registered licences may ask. The mail address (lowercased and trimmed), the portfolio
 * password and the portfolio description are each Base64-encoded and sent as request headers. The
 * response body is then read as a status code that decides the message shown.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Text;
using System.IO;

using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;


namespace ZalmeRel.PTMBusinessLogic
{
	public class PTMBLMailPassword
	{
		private const string URL_FOR_FORGOTTEN_PASSWORD	= @"http://licensing.example/ptm_licensing/ptm_license_forgotten_password.php";


		private const string HEADER_MAIL_ADDRESS		= "recover_mail";
		private const string HEADER_PASSWORD			= "recover_pass";
		private const string HEADER_PORTFOLIO			= "recover_portfolio";


		public void MailPassword(Form caller)
		{
			if (!Licence2Provider.Licence2Data.Lic2IsRegistered) 
			{ 
				MessageBox.Show(
					caller, 
					PTMGUIDecorator.Instance.GetResourceDef("5123").resourceText,
					PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				return;
			}
			
			string	lb_mailBase64		= System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(Licence2Provider.Licence2Data.Lic2MailAddress.ToLower().Trim()));
			string	lb_passBase64		= System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(PTMCSession.SessionInstance.Portfolio.PortfolioPass));
			string	lb_portfolioBase64	= System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(PTMCSession.SessionInstance.Portfolio.PortfolioDesc));
			StringBuilder	strBuilder	= new StringBuilder();
			
			try
			{
				HttpWebRequest	httpRequest	= (HttpWebRequest) WebRequest.Create(URL_FOR_FORGOTTEN_PASSWORD);
				httpRequest.Proxy			= PTMCHelpers.InitGlobalProxy();
				httpRequest.Headers.Add		(HEADER_MAIL_ADDRESS,	lb_mailBase64);
				httpRequest.Headers.Add		(HEADER_PASSWORD,		lb_passBase64);
				httpRequest.Headers.Add		(HEADER_PORTFOLIO,		lb_portfolioBase64);
				HttpWebResponse httpResponse= (HttpWebResponse) httpRequest.GetResponse();
				httpRequest					= null;
				StreamReader	streamReader= new StreamReader(httpResponse.GetResponseStream(), System.Text.Encoding.Default);
				string			streamData;
				// Lines are joined without separators, so a reply of "1000" plus a line break
				// still compares equal to "1000".
				while((streamData = streamReader.ReadLine()) != null)
				{
					strBuilder.Append(streamData);
				}
				httpResponse.Close();
				httpResponse				= null;
			}
			catch(WebException ex) 
			{
				PTMCSession.LogEventToFile("MailPassword error: " + ex.Message);

				MessageBox.Show(
					caller, 
					PTMGUIDecorator.Instance.GetResourceDef("5070").resourceText,
					PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
			}
	
			string	lb_result		= strBuilder.ToString();
			string	lb_errorText		= "";
			MessageBoxIcon	lb_errorIcon	= MessageBoxIcon.Information;
			switch (lb_result)
			{
				// 1000 means the mail was sent: the resource text gets the registered address put
				// into its {0} placeholder.
				case ("1000"):
					lb_errorText	= PTMGUIDecorator.Instance.GetResourceDef("5124").resourceText;
					break;
				// 2000 opens the re-register dialog and returns at once, with no further message.
				case ("2000"):
					using (Form frmRegisterAgain = new ZalmeRel.ALVORIAEntityForms.FormDialogRegisterWrongMail())
					{
						frmRegisterAgain.ShowDialog(PTMCSession.SessionInstance.MainForm);	// always a MDI parent set
					}
					return;
				default:
					PTMCSession.LogEventToFile("MailPassword error: " + lb_result);
					break;
			}

			// Only the 1000 case sets text, so an unknown reply is logged but shows nothing to the
			// user.
			if(lb_errorText.Length > 0)
			{
				lb_errorText	= string.Format(lb_errorText, Licence2Provider.Licence2Data.Lic2MailAddress);

				MessageBox.Show(
					caller, 
					lb_errorText,
					PTMGUIDecorator.Instance.GetApplicationTitle,
					MessageBoxButtons.OK,
					lb_errorIcon);
			}
		}
	}
}
