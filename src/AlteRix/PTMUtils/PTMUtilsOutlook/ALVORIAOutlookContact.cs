namespace AlteRix.PTMUtils.PTMUtilsOutlook
{
	using System;

	/// <summary>
	/// The fields of one contact that travel between the program and an Outlook contact item.
	/// </summary>
	public class ALVORIAOutlookContact
	{
		private string _fileAs;
		private string _profession;
		private string _title;
		private string _firstName;
		private string _lastName;
		private string _initials;
		private string _businessTelephoneNumber;
		private string _mobileTelephoneNumber;
		private string _businessFaxNumber;
		private string _email1Address;
		private string _webPage;
		private string _businessAddressCity;
		private string _businessAddressState;
		private string _businessAddressCountry;
		private string _businessAddressPostalCode;
		private string _businessAddressStreet;
		private string _body;

		/// <summary>
		/// Every parameter is a string, so passing arguments in the wrong order still compiles.
		/// None is checked, so any field may be null.
		/// </summary>
		public ALVORIAOutlookContact(string fileAs, string profession, string title, string firstName,
			string lastName, string initials, string businessTelephoneNumber, string mobileTelephoneNumber,
			string businessFaxNumber, string email1Address, string webPage, string businessAddressCity,
			string businessAddressState, string businessAddressCountry, string businessAddressPostalCode,
			string businessAddressStreet, string body)
		{
			_fileAs = fileAs;
			_profession = profession;
			_title = title;
			_firstName = firstName;
			_lastName = lastName;
			_initials = initials;
			_businessTelephoneNumber = businessTelephoneNumber;
			_mobileTelephoneNumber = mobileTelephoneNumber;
			_businessFaxNumber = businessFaxNumber;
			_email1Address = email1Address;
			_webPage = webPage;
			_businessAddressCity = businessAddressCity;
			_businessAddressState = businessAddressState;
			_businessAddressCountry = businessAddressCountry;
			_businessAddressPostalCode = businessAddressPostalCode;
			_businessAddressStreet = businessAddressStreet;
			_body = body;
		}

		/// <summary>
		/// The fields are set only in the constructor, so a contact cannot change after it is
		/// created.
		/// </summary>
		public string FileAs { get { return _fileAs; } }
		public string Profession { get { return _profession; } }
		public string Title { get { return _title; } }
		public string FirstName { get { return _firstName; } }
		public string LastName { get { return _lastName; } }
		public string Initials { get { return _initials; } }
		public string BusinessTelephoneNumber { get { return _businessTelephoneNumber; } }
		public string MobileTelephoneNumber { get { return _mobileTelephoneNumber; } }
		public string BusinessFaxNumber { get { return _businessFaxNumber; } }
		public string Email1Address { get { return _email1Address; } }
		public string WebPage { get { return _webPage; } }
		public string BusinessAddressCity { get { return _businessAddressCity; } }
		public string BusinessAddressState { get { return _businessAddressState; } }
		public string BusinessAddressCountry { get { return _businessAddressCountry; } }
		public string BusinessAddressPostalCode { get { return _businessAddressPostalCode; } }
		public string BusinessAddressStreet { get { return _businessAddressStreet; } }
		public string Body { get { return _body; } }

		/// <summary>
		/// The list boxes that hold contacts show this text.
		/// </summary>
		public override string ToString()
		{
			return _fileAs;
		}
	}
}
