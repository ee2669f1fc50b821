namespace AlteRix.PTMUtils.PTMUtilsOutlook
{
	using System;
	using System.Collections;

	/// <summary>
	/// Summary description for ALVORIAOutlookManager.
	/// </summary>
	public class ALVORIAOutlookManager
	{
		/// <summary>
		/// Static constructor.
		/// </summary>
		static ALVORIAOutlookManager() 
		{

		}

		/// <summary>
		/// $Not supported.
		/// </summary>
		private ALVORIAOutlookManager()
		{
		}

		/// <summary>
		/// Gets a list of all contacts on the default Outlook contacts folder.
		/// </summary>
		/// <returns>A list of contacts.</returns>
		public static ArrayList GetAllContacts()
		{
			// Both entry points check this first, so a missing Outlook surfaces as an
			// InvalidOperationException rather than a COM failure.
			if (!OutlookInstalled)
			{
				throw new InvalidOperationException("Microsoft Outlook is not installed.");
			}

			ArrayList contacts = new ArrayList();

			// Any failure while reading is logged and swallowed, so callers get whatever contacts
			// were collected before the error, possibly an empty list.
			try
			{
				// Create a strongly typed RCW object of the Outlook application.
				using (Application outlookApp = OutlookApplication.Create())
				{
					// Get the NameSpace object.
					using (NameSpace nameSpace = outlookApp.Session)
					{
						// Get the Contacts folder.
						using (MAPIFolder defaultContactsFolder
							= nameSpace.GetDefaultFolder(OlDefaultFolders.olFolderContacts))
						{
							// Fill the contacts list.
							FillContactsList(defaultContactsFolder, contacts);
						}
					}
				}
			}
			catch (Exception e)
			{
				AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.LogEventToFile(e.Message);
			}

			// Return the contacts.
			return contacts;
		}

		/// <summary>
		/// Helps fill a contacts list from an Outlook contacts folder.
		/// It walks the folder's items and then recurses into its subfolders,
		/// creating a list along the way.
		/// </summary>
		private static void FillContactsList(MAPIFolder folder, ArrayList contacts)
		{
			// Items in a contacts folder can also be distribution lists, so each item is wrapped
			// and its class checked before use.
			foreach (object item in folder.Items)
			{
				using (ContactItem conItem = (ContactItem)COMWrapper.Wrap(item, typeof(ContactItem)))
				{
					if (conItem.Class != OlObjectClass.olContact)
					{
						continue;
					}

					// Display name rule: FileAs wins as is; otherwise FirstName plus LastName,
					// e.g. "Ann" and "Lee" give "Ann Lee"; LastName alone is used if nothing else
					// is set.
					string fileAs = string.Empty;
					if (conItem.FileAs.Length != 0)
					{
						fileAs = conItem.FileAs;
					}
					else if (conItem.FirstName.Length != 0)
					{
						fileAs = conItem.FirstName;
					}
					if (conItem.LastName.Length != 0)
					{
						if (fileAs.Length == 0)
						{
							fileAs = conItem.LastName;
						}
						else if (conItem.FileAs.Length == 0)
						{
							// LastName is appended only when the name came from FirstName, never
							// onto an explicit FileAs.
							fileAs += " " + conItem.LastName;
						}
					}
					// Contacts with no usable name are skipped entirely.
					if (fileAs.Length == 0)
					{
						continue;
					}

					ALVORIAOutlookContact contact = new ALVORIAOutlookContact(fileAs, conItem.Profession, conItem.Title,
						conItem.FirstName, conItem.LastName, conItem.Initials, conItem.BusinessTelephoneNumber,
						conItem.MobileTelephoneNumber, conItem.BusinessFaxNumber, conItem.Email1Address, conItem.WebPage,
						conItem.BusinessAddressCity, conItem.BusinessAddressState, conItem.BusinessAddressCountry,
						conItem.BusinessAddressPostalCode, conItem.BusinessAddressStreet, conItem.Body);
					contacts.Add(contact);
				}
			}
			// Subfolders are walked depth first after the folder's own items, so parent contacts
			// precede those of nested folders.
			foreach (object subFolder in folder.Folders)
			{
				using (MAPIFolder subFolderWrapper = (MAPIFolder)COMWrapper.Wrap(subFolder, typeof(MAPIFolder)))
				{
					FillContactsList(subFolderWrapper, contacts);
				}
			}
		}

		/// <summary>
		/// Exports a set of contacts to Outlook.
		/// </summary>
		/// <param name="contacts">The contacts to export.</param>
		public static void ExportContactsToOutlook(ALVORIAOutlookContact[] contacts)
		{
			// Unlike GetAllContacts, errors here are not caught and reach the caller; contacts
			// saved before a failure stay in Outlook.
			if (!OutlookInstalled)
			{
				throw new InvalidOperationException("Microsoft Outlook is not installed.");
			}

			using (Application outlook = OutlookApplication.Create())
			{
				using (NameSpace oNs = outlook.Session)
				{
					using (MAPIFolder folder = oNs.GetDefaultFolder(
						OlDefaultFolders.olFolderContacts))
					{
						for (int index = 0; index < contacts.Length; ++index)
						{
							ALVORIAOutlookContact current = contacts[index];
							// Each export always creates a new item, so exporting the same contact
							// twice yields duplicates.
							object item = folder.Items.Add(OlItemType.olContactItem);
							using (ContactItem contactItem = (ContactItem)COMWrapper.Wrap(item, typeof(ContactItem)))
							{
								contactItem.FileAs = current.FileAs;
								contactItem.Profession = current.Profession;
								contactItem.Title = current.Title;
								contactItem.FirstName = current.FirstName;
								contactItem.LastName = current.LastName;
								contactItem.Initials = current.Initials;
								contactItem.BusinessTelephoneNumber = current.BusinessTelephoneNumber;
								contactItem.MobileTelephoneNumber = current.MobileTelephoneNumber;
								contactItem.BusinessFaxNumber = current.BusinessFaxNumber;
								contactItem.Email1Address = current.Email1Address;
								contactItem.WebPage = current.WebPage;
								contactItem.BusinessAddressCity = current.BusinessAddressCity;
								contactItem.BusinessAddressState = current.BusinessAddressState;
								contactItem.BusinessAddressCountry = current.BusinessAddressCountry;
								contactItem.BusinessAddressPostalCode = current.BusinessAddressPostalCode;
								contactItem.BusinessAddressStreet = current.BusinessAddressStreet;
								contactItem.Body = current.Body;
								contactItem.Save();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets if Outlook is installed.
		/// </summary>
		public static bool OutlookInstalled
		{
			get
			{
				// Only checks that the ProgID is registered; passing false makes a missing
				// registration return null instead of throwing.
				Type outlook
					= COMWrapper.GetTypeFromProgID("Outlook.Application",false);
				return outlook != null;
			}
		}
	}
}
