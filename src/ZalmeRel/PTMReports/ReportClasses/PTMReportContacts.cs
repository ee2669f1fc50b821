/*
 * Loads every contact with its address joined on and its title looked up, ordered by contact name.
 * It then tidies the joined address text of each row and returns the table alone in a new DataSet.
 */
using System;
using System.Data;
using AlteRix;
using PTMUtilsDB = AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace ZalmeRel.PTMReports.ReportClasses
{
	public class PTMReportContacts : PTMReportBase
	{
		const string SQL_CONTACTS = @"
	select
		(Address.Line1 & ', ' & Address.Line2 & ', ' & Address.City & ', ' & Address.County & ', ' & Address.PostCode) as AddressFull,
		*,
		(select
			TypeContactTitleName
		from
			TypeContactTitle
		where
			Contact.ContactTitleTypeId = TypeContactTitle.TypeContactTitleId) as TypeContactTitle,
		(FName + ' ' + LName) as FullName
	from
		Contact
			left outer join Address
				on Contact.AddressId = Address.AddressId
	order by
		ContactName
	";

		public override object ReportParameter
		{
			set
			{	//If we need a paramater inside the SQL, we would check for it here...
			}
		}
		//----------------------------------------------------------

		public override DataSet ProcessReport()
		{
			PTMUtilsDB.PTMDBAccess dbAcc = new PTMUtilsDB.PTMDBAccess ();

			DataSet dSetOuter = new DataSet ();
			DataTable dTableContacts = dbAcc.TableDataLoadFreeSQL (SQL_CONTACTS, "Contact", null);

			for (int i=0; i<dTableContacts.Rows.Count; i++)
			{
				string addr = dTableContacts.Rows[i]["AddressFull"].ToString ();
				//Remove any extra commas:
				addr = addr.Replace (", ,", ", ").Trim ();
				addr = addr.Replace (", ,", ", ").Trim ();
				// Example: '12 High St, , Town, , AB1' becomes '12 High St,  Town,  AB1' after the
				// comma pass, and this pass drops the doubled spaces to give '12 High St, Town,
				// AB1'.
				addr = addr.Replace ("  ", " ").Trim ();
				addr = addr.Replace (", ,", ", ").Trim ();

				// When every address part is empty the passes end at a lone ',', which is blanked
				// here.
				if (addr.Equals (","))
					addr = "";

				dTableContacts.Rows[i]["AddressFull"] = addr;
			}

			dSetOuter.Tables.Add (dTableContacts);
			return dSetOuter;
		}
	}
}
