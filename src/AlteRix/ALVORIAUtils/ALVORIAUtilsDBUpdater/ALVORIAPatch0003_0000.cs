/*
 * Upgrades the database schema to version 3.0000 through a list of SQL statements run one after
 * another on a single PTMDBAccess. It rebuilds the version columns of SysVersion and changes
 * Contact.ContactTitleTypeId to TEXT(16) without losing its values. It adds a currency column to
 * Portfolio, then creates and fills SysCurrency from .NET culture data, one row per culture name.
 * Each group of statements sits in its own empty catch, so a failure in one group skips the rest
 * of that group but never stops later groups. Last, it writes the current licence package type
 * into the first SysVersion row inside a transaction.
 */
using System.Collections;
using System.Globalization;
using System.Data;

using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.ALVORIAUtils.ALVORIAUtilsLicence;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
	/// <summary>
	/// Schema patch for version 3.0000, applied through ALVORIAPatchApply and identified by
	/// ALVORIAPatchVersion.
	/// </summary>
	class ALVORIAPatch0003_0000 : ALVORIAPatch
	{
		#region class constructors
		#endregion

		#region class business objects

		/// <summary>
		/// Version this patch reports through ALVORIAPatchVersion.
		/// </summary>
		decimal m_version = 3.0000m;

		#endregion

		#region class public properties

		public override decimal ALVORIAPatchVersion
		{
			get
			{
				return m_version;
			}
		}

		#endregion

		#region class public methods

		/// <summary>
		/// Runs every step on one PTMDBAccess instance and returns nothing; any SQL errors are
		/// swallowed step by step, so a caller learns of no failure except from the final load of
		/// SysVersion.
		/// </summary>
		public override void ALVORIAPatchApply(object data)
		{
			PTMDBAccess db = new PTMDBAccess();

			string sql = "";


			// drop columns
			try
			{

				// Dropping before re-adding lets VersionNumber come back as NUMBER whatever type
				// it had; any values it held are lost with the drop.
				sql = "ALTER TABLE SysVersion DROP COLUMN VersionNumber";

				db.PTMDBExecuteFreeSQL(sql);

			}
			catch 
			{
			}


			// drop columns
			try
			{

				// The failure of this statement, for example when the column is already gone, is
				// caught on its own and does not block the adds below.
				sql = "ALTER TABLE SysVersion DROP COLUMN VersionSettings";				

				db.PTMDBExecuteFreeSQL(sql);
			
			}
			catch 
			{
			}
			


			// add columns
			try
			{

				sql = "ALTER TABLE SysVersion ADD COLUMN VersionNumber NUMBER";			

				db.PTMDBExecuteFreeSQL(sql);
			
			}
			catch 
			{
			}


			

			// add columns
			try
			{

				// VersionPackageType must exist before the package-type update at the end of the
				// method writes into it.
				sql = "ALTER TABLE SysVersion ADD COLUMN VersionPackageType TEXT(16)";			

				db.PTMDBExecuteFreeSQL(sql);
			
			}
			catch 
			{
			}



			// The Contact steps, the Portfolio column with its en-GB default and the currency steps
			// each have their own try block, so a failing statement skips only the later steps of
			// its own block.
			try
			{

			#region update is needed for Contact

				// These six statements change ContactTitleTypeId to TEXT(16) through a temporary
				// column, TTT, and keep its values. The copy into TTT must run before the drop; in
				// reverse order the titles would be lost.
				sql = "ALTER TABLE Contact ADD COLUMN TTT TEXT(16)";

				db.PTMDBExecuteFreeSQL(sql);


				sql = "UPDATE Contact SET TTT = ContactTitleTypeId";

				db.PTMDBExecuteFreeSQL(sql);



				sql = "ALTER TABLE Contact DROP COLUMN ContactTitleTypeId";

				db.PTMDBExecuteFreeSQL(sql);


				sql = "ALTER TABLE Contact ADD COLUMN ContactTitleTypeId TEXT(16)";

				db.PTMDBExecuteFreeSQL(sql);

			
				// Restores the saved values into the re-created column; TTT is dropped only after
				// this copy.
				sql = "UPDATE Contact SET ContactTitleTypeId = TTT";

				db.PTMDBExecuteFreeSQL(sql);

				
				sql = "ALTER TABLE Contact DROP COLUMN TTT";

				db.PTMDBExecuteFreeSQL(sql);

			}
			catch 
			{
			}

			try
			{

			#endregion
			

			#region insert new syscurrency table

				// add column
				sql = "ALTER TABLE Portfolio ADD COLUMN PortfolioCurrency TEXT(16)";

				db.PTMDBExecuteFreeSQL(sql);



				// Every existing portfolio gets 'en-GB', a culture name in the same form as the
				// SysCurrency keys below.
				sql = "UPDATE Portfolio SET PortfolioCurrency = 'en-GB'";

				db.PTMDBExecuteFreeSQL(sql);

			}
			catch 
			{
			}

			// If CREATE TABLE fails, for example because SysCurrency already exists, this whole
			// block is skipped, including the Portfolio update and all the inserts.
			try
			{




				// create table
				sql =	@"CREATE TABLE SysCurrency
						(
							scId					TEXT(16)		NOT	NULL PRIMARY KEY,
							scCurrencyCode			TEXT(16)		NOT	NULL,
							scCurrencyName			TEXT(128)		NOT	NULL
						)";

				// scId and scCurrencyCode both receive the culture name, and scCurrencyName
				// receives the padded symbol followed by the display text.
				db.PTMDBExecuteFreeSQL(sql);



				// Repeats the 'en-GB' default from the block above, so it still applies when
				// adding the Portfolio column has failed.
				sql =	"UPDATE Portfolio set PortfolioCurrency = 'en-GB'";
				
				db.PTMDBExecuteFreeSQL(sql);


				// Key is the culture name passed to CultureInfo; value is the display text. Both
				// are put into SQL string literals, so neither may contain a single quote.
				Hashtable htCurrencies = new Hashtable();

				htCurrencies.Add("af-ZA","Afrikaans (South Africa)");
				htCurrencies.Add("be-BY","Belarusian (Belarus)");
				htCurrencies.Add("bg-BG","Bulgarian (Bulgaria)");
				htCurrencies.Add("ca-ES","Catalan (Catalan)");
				htCurrencies.Add("cs-CZ","Czech (Czech Republic)");
				htCurrencies.Add("da-DK","Danish (Denmark)");
				htCurrencies.Add("de-AT","German (Austria)");
				htCurrencies.Add("de-CH","German (Switzerland)");
				htCurrencies.Add("de-DE","German (Germany)");
				htCurrencies.Add("de-LI","German (Liechtenstein)");
				htCurrencies.Add("de-LU","German (Luxembourg)");
				htCurrencies.Add("el-GR","Greek (Greece)");
				htCurrencies.Add("en-AU","English (Australia)");
				htCurrencies.Add("en-BZ","English (Belize)");
				htCurrencies.Add("en-CA","English (Canada)");
				htCurrencies.Add("en-CB","English (Caribbean)");
				htCurrencies.Add("en-GB","English (United Kingdom)");
				htCurrencies.Add("en-IE","English (Ireland)");
				htCurrencies.Add("en-JM","English (Jamaica)");
				htCurrencies.Add("en-NZ","English (New Zealand)");
				htCurrencies.Add("en-PH","English (Republic of the Philippines)");
				htCurrencies.Add("en-TT","English (Trinidad and Tobago)");
				htCurrencies.Add("en-US","English (United States)");
				htCurrencies.Add("en-ZA","English (South Africa)");
				htCurrencies.Add("en-ZW","English (Zimbabwe)");
				htCurrencies.Add("es-AR","Spanish (Argentina)");
				htCurrencies.Add("es-BO","Spanish (Bolivia)");
				htCurrencies.Add("es-CL","Spanish (Chile)");
				htCurrencies.Add("es-CO","Spanish (Colombia)");
				htCurrencies.Add("es-CR","Spanish (Costa Rica)");
				htCurrencies.Add("es-DO","Spanish (Dominican Republic)");
				htCurrencies.Add("es-EC","Spanish (Ecuador)");
				htCurrencies.Add("es-ES","Spanish (Spain)");
				htCurrencies.Add("es-GT","Spanish (Guatemala)");
				htCurrencies.Add("es-HN","Spanish (Honduras)");
				htCurrencies.Add("es-MX","Spanish (Mexico)");
				htCurrencies.Add("es-NI","Spanish (Nicaragua)");
				htCurrencies.Add("es-PA","Spanish (Panama)");
				htCurrencies.Add("es-PE","Spanish (Peru)");
				htCurrencies.Add("es-PR","Spanish (Puerto Rico)");
				htCurrencies.Add("es-PY","Spanish (Paraguay)");
				htCurrencies.Add("es-SV","Spanish (El Salvador)");
				htCurrencies.Add("es-UY","Spanish (Uruguay)");
				htCurrencies.Add("es-VE","Spanish (Venezuela)");
				htCurrencies.Add("et-EE","Estonian (Estonia)");
				htCurrencies.Add("eu-ES","Basque (Basque)");
				htCurrencies.Add("fa-IR","Farsi (Iran)");
				htCurrencies.Add("fi-FI","Finnish (Finland)");
				htCurrencies.Add("fo-FO","Faroese (Faroe Islands)");
				htCurrencies.Add("fr-BE","French (Belgium)");
				htCurrencies.Add("fr-CA","French (Canada)");
				htCurrencies.Add("fr-CH","French (Switzerland)");
				htCurrencies.Add("fr-FR","French (France)");
				htCurrencies.Add("fr-LU","French (Luxembourg)");
				htCurrencies.Add("fr-MC","French (Principality of Monaco)");
				htCurrencies.Add("gu-IN","Gujarati (India)");
				htCurrencies.Add("he-IL","Hebrew (Israel)");
				htCurrencies.Add("hi-IN","Hindi (India)");
				htCurrencies.Add("hr-HR","Croatian (Croatia)");
				htCurrencies.Add("hu-HU","Hungarian (Hungary)");
				htCurrencies.Add("hy-AM","Armenian (Armenia)");
				htCurrencies.Add("id-ID","Indonesian (Indonesia)");
				htCurrencies.Add("is-IS","Icelandic (Iceland)");
				htCurrencies.Add("it-CH","Italian (Switzerland)");
				htCurrencies.Add("it-IT","Italian (Italy)");
				htCurrencies.Add("ja-JP","Japanese (Japan)");
				htCurrencies.Add("ka-GE","Georgian (Georgia)");
				htCurrencies.Add("kk-KZ","Kazakh (Kazakhstan)");
				htCurrencies.Add("kn-IN","Kannada (India)");
				htCurrencies.Add("ko-KR","Korean (Korea)");
				htCurrencies.Add("ky-KZ","Kyrgyz (Kyrgyzstan)");
				htCurrencies.Add("lt-LT","Lithuanian (Lithuania)");
				htCurrencies.Add("lv-LV","Latvian (Latvia)");
				htCurrencies.Add("mk-MK","FYRO Macedonian (Former Yugoslav Republic of Macedonia)");
				htCurrencies.Add("mn-MN","Mongolian (Mongolia)");
				htCurrencies.Add("mr-IN","Marathi (India)");
				htCurrencies.Add("ms-BN","Malay (Brunei Darussalam)");
				htCurrencies.Add("ms-MY","Malay (Malaysia)");
				htCurrencies.Add("nb-NO","Norwegian (Bokml) (Norway)");
				htCurrencies.Add("nl-BE","Dutch (Belgium)");
				htCurrencies.Add("nl-NL","Dutch (Netherlands)");
				htCurrencies.Add("nn-NO","Norwegian (Nynorsk) (Norway)");
				htCurrencies.Add("pa-IN","Punjabi (India)");
				htCurrencies.Add("pl-PL","Polish (Poland)");
				htCurrencies.Add("pt-BR","Portuguese (Brazil)");
				htCurrencies.Add("pt-PT","Portuguese (Portugal)");
				htCurrencies.Add("ro-RO","Romanian (Romania)");
				htCurrencies.Add("ru-RU","Russian (Russia)");
				htCurrencies.Add("sa-IN","Sanskrit (India)");
				htCurrencies.Add("sk-SK","Slovak (Slovakia)");
				htCurrencies.Add("sl-SI","Slovenian (Slovenia)");
				htCurrencies.Add("sq-AL","Albanian (Albania)");
				htCurrencies.Add("sv-FI","Swedish (Finland)");
				htCurrencies.Add("sv-SE","Swedish (Sweden)");
				htCurrencies.Add("sw-KE","Swahili (Kenya)");
				htCurrencies.Add("ta-IN","Tamil (India)");
				htCurrencies.Add("te-IN","Telugu (India)");
				htCurrencies.Add("th-TH","Thai (Thailand)");
				htCurrencies.Add("tr-TR","Turkish (Turkey)");
				htCurrencies.Add("tt-RU","Tatar (Russia)");
				htCurrencies.Add("uk-UA","Ukrainian (Ukraine)");
				htCurrencies.Add("ur-PK","Urdu (Islamic Republic of Pakistan)");
				htCurrencies.Add("vi-VN","Vietnamese (Viet Nam)");
				htCurrencies.Add("zh-CN","Chinese (People`s Republic of China)");
				htCurrencies.Add("zh-HK","Chinese (Hong Kong S.A.R.)");
				htCurrencies.Add("zh-MO","Chinese (Macau S.A.R.)");
				htCurrencies.Add("zh-SG","Chinese (Singapore)");
				htCurrencies.Add("zh-TW","Chinese (Taiwan)");
				
				// Hashtable enumeration order is unspecified, so rows are inserted in no fixed
				// order. A failing insert, such as a duplicate scId, ends the loop and skips all
				// remaining cultures.
				IDictionaryEnumerator enumHt = htCurrencies.GetEnumerator();

				string scc;

				while(enumHt.MoveNext())
				{
					// The currency symbol comes from .NET culture data, so it depends on the
					// framework and OS running the patch; a culture name that the runtime does not
					// know (Mono lacks en-CB, ky-KZ, pa-IN, sa-IN, tt-RU) is skipped.
					try { scc = new CultureInfo(enumHt.Key.ToString()).NumberFormat.CurrencySymbol.ToString(); }
					catch (CultureNotFoundException) { continue; }
					// Brackets and pads the symbol; for en-US, whose symbol is "$", scc becomes "[
					// $   ]   ", and the stored name reads "[ $   ]    English (United States)".
					scc = "[ " + scc + "   ]   ";
					
					sql = string.Format
						(
						 "INSERT INTO SysCurrency VALUES ('{0}', '{1}', '{2} {3}')",
						 enumHt.Key,
						 enumHt.Key,
						 scc,
						 enumHt.Value
						);

					db.PTMDBExecuteFreeSQL(sql);

				}

			#endregion

			}
			catch 
			{
			}

						
			#region update package type

			// SysVersion must already hold a row; only row 0 receives the package type.
			DataTable dtVersion = db.TableDataLoad("SysVersion",null,false);

			dtVersion.Rows[0]["VersionPackageType"] = PTMLicensePackageType.PTMCurrentPackageType;

			try
			{
				db.TransactionStart();

				// Saves the changed row keyed on VersionId; on failure the rollback undoes the
				// save and the error is not passed on.
				db.TableDataSave(dtVersion, "VersionId", null);

				db.TransactionCommit();
			}
			catch 
			{
				db.TransactionRollBack();
			}

#endregion

		}
		#endregion

		#region class private methods
		#endregion

	}
}
