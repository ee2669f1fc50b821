/*
 * Replaces the entire contents of the Country table with a fixed list of two-letter codes and
 * English country names, as the database patch that reports version 3.0003. ALVORIAPatchApply
 * first fills a Hashtable mapping code to name and then clears the table through PTMDBAccess. It
 * inserts the GB row first, then every remaining pair in whatever order the Hashtable enumerates
 * them, one INSERT statement per row. Any exception ends the run and is only written to the log
 * file, so the method returns normally and the table can be left empty or partly filled.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDBUpdater
{
    /// <summary>
    /// A patch overrides two members, the version and the apply step; here the version comes from a
    /// private field set at construction.
    /// </summary>
    class PTMPatch0003_0003 : ALVORIAPatch
    {
        /// <summary>
        /// Returns 3.0003, the decimal form of the 0003_0003 in the class name, with the major part
        /// before the point and a four-digit minor part after it.
        /// </summary>
        override public decimal ALVORIAPatchVersion
        {
            get { return m_version; }
        }

        /// <summary>
        /// The data argument is not read. Every database call goes through the one PTMDBAccess
        /// instance created here. The whole body runs inside a single try block, so the first
        /// failing step, whether building the list, deleting or any insert, skips everything after
        /// it.
        /// </summary>
        override public void ALVORIAPatchApply(object data)
		{
			PTMDBAccess access = new PTMDBAccess();
			// Holds the last statement built; it only carries each INSERT to PTMDBExecuteFreeSQL.
			string szSQL = "";
			try
			{
				// Keys are the two-letter codes and values are the names that end up in the table.
				// The Hashtable serves only as the lookup for GB and as the source of the
				// remaining rows.
				System.Collections.Hashtable countryCodes = new System.Collections.Hashtable();

				// Hashtable.Add throws ArgumentException on a repeated key, so adding a code twice
				// stops the patch here, before the delete, and leaves the existing Country rows
				// untouched.
				countryCodes.Add("AF", "Afghanistan");
				countryCodes.Add("AX", "Aland Islands");
				countryCodes.Add("AL", "Albania");
				countryCodes.Add("DZ", "Algeria");
				countryCodes.Add("AS", "American Samoa");
				countryCodes.Add("AD", "Andorra");
				countryCodes.Add("AO", "Angola");
				countryCodes.Add("AI", "Anguilla");
				countryCodes.Add("AQ", "Antarctica");
				countryCodes.Add("AG", "Antigua and Barbuda");
				countryCodes.Add("AR", "Argentina");
				countryCodes.Add("AM", "Armenia");
				countryCodes.Add("AW", "Aruba");
				countryCodes.Add("AC", "Ascension Island");
				countryCodes.Add("AU", "Australia");
				countryCodes.Add("AT", "Austria");
				countryCodes.Add("AZ", "Azerbaijan");
				countryCodes.Add("BS", "Bahamas");
				countryCodes.Add("BH", "Bahrain");
				countryCodes.Add("BD", "Bangladesh");
				countryCodes.Add("BB", "Barbados");
				countryCodes.Add("BY", "Belarus");
				countryCodes.Add("BE", "Belgium");
				countryCodes.Add("BZ", "Belize");
				countryCodes.Add("BJ", "Benin");
				countryCodes.Add("BM", "Bermuda");
				countryCodes.Add("BT", "Bhutan");
				countryCodes.Add("BO", "Bolivia");
				countryCodes.Add("BA", "Bosnia and Herzegovina");
				countryCodes.Add("BW", "Botswana");
				countryCodes.Add("BR", "Brazil");
				countryCodes.Add("IO", "British Indian Ocean Territory");
				countryCodes.Add("BN", "Brunei Darussalam");
				countryCodes.Add("BG", "Bulgaria");
				countryCodes.Add("BF", "Burkina Faso");
				countryCodes.Add("BI", "Burundi");
				countryCodes.Add("KH", "Cambodia");
				countryCodes.Add("CM", "Cameroon");
				countryCodes.Add("CA", "Canada");
				countryCodes.Add("IC", "Canary Islands");
				countryCodes.Add("CV", "Cape Verde");
				countryCodes.Add("KY", "Cayman Islands");
				countryCodes.Add("CF", "Central African Republic");
				countryCodes.Add("EA", "Ceuta and Melilla");
				countryCodes.Add("TD", "Chad");
				countryCodes.Add("CL", "Chile");
				countryCodes.Add("CN", "China");
				countryCodes.Add("CX", "Christmas Island");
				countryCodes.Add("CC", "Cocos (Keeling) Island");
				countryCodes.Add("CO", "Colombia");
				countryCodes.Add("KM", "Comoros");
				countryCodes.Add("CG", "Congo");
				countryCodes.Add("CD", "Congo, Democratic Republic of the");
				countryCodes.Add("CK", "Cook Islands");
				countryCodes.Add("CR", "Costa Rica");
				// Names are later placed inside single-quoted SQL literals, so they must contain
				// no single quote. This entry and the Korea entry use a backtick in that position;
				// a name with an apostrophe would break its INSERT and end the run with only the
				// rows written so far.
				countryCodes.Add("CI", "Cote D`Ivoire");
				countryCodes.Add("HR", "Croatia");
				countryCodes.Add("CU", "Cuba");
				countryCodes.Add("CY", "Cyprus");
				countryCodes.Add("CZ", "Czech Republic");
				countryCodes.Add("DK", "Denmark");
				countryCodes.Add("DG", "Diego Garcia");
				countryCodes.Add("DJ", "Djibouti");
				countryCodes.Add("DM", "Dominica");
				countryCodes.Add("DO", "Dominican Republic");
				countryCodes.Add("EC", "Ecuador");
				countryCodes.Add("EG", "Egypt");
				countryCodes.Add("SV", "El Salvador");
				countryCodes.Add("GQ", "Equatorial Guinea");
				countryCodes.Add("ER", "Eritrea");
				countryCodes.Add("EE", "Estonia");
				countryCodes.Add("ET", "Ethiopia");
				countryCodes.Add("FK", "Falkland Islands (Malvinas)");
				countryCodes.Add("FO", "Faroe Islands");
				countryCodes.Add("FJ", "Fiji");
				countryCodes.Add("FI", "Finland");
				countryCodes.Add("FR", "France");
				countryCodes.Add("GF", "French Guiana");
				countryCodes.Add("PF", "French Polynesia");
				countryCodes.Add("TF", "French Southern and Antarctic Lands");
				countryCodes.Add("GA", "Gabon");
				countryCodes.Add("GM", "Gambia");
				countryCodes.Add("GE", "Georgia");
				countryCodes.Add("DE", "Germany");
				countryCodes.Add("GH", "Ghana");
				countryCodes.Add("GI", "Gibraltar");
				countryCodes.Add("GR", "Greece");
				countryCodes.Add("GL", "Greenland");
				countryCodes.Add("GD", "Grenada");
				countryCodes.Add("GP", "Guadeloupe");
				countryCodes.Add("GU", "Guam");
				countryCodes.Add("GT", "Guatemala");
				countryCodes.Add("GG", "Guernsey");
				countryCodes.Add("GN", "Guinea");
				countryCodes.Add("GW", "Guinea-Bissau");
				countryCodes.Add("GY", "Guyana");
				countryCodes.Add("HT", "Haiti");
				countryCodes.Add("VA", "Holy See (Vatican City State)");
				countryCodes.Add("HN", "Honduras");
				countryCodes.Add("HK", "Hong Kong, Special administrative region of China");
				countryCodes.Add("HU", "Hungary");
				countryCodes.Add("IS", "Iceland");
				countryCodes.Add("IN", "India");
				countryCodes.Add("ID", "Indonesia");
				countryCodes.Add("IR", "Iran");
				countryCodes.Add("IQ", "Iraq");
				countryCodes.Add("IE", "Ireland");
				countryCodes.Add("IM", "Isle of Man");
				countryCodes.Add("IL", "Israel");
				countryCodes.Add("IT", "Italy");
				countryCodes.Add("JM", "Jamaica");
				countryCodes.Add("JP", "Japan");
				countryCodes.Add("JE", "Jersey");
				countryCodes.Add("JO", "Jordan");
				countryCodes.Add("KZ", "Kazakhstan");
				countryCodes.Add("KE", "Kenya");
				countryCodes.Add("KI", "Kiribati");
				countryCodes.Add("KP", "Korea, Democratic People`s Republic of");
				countryCodes.Add("KR", "Korea, Republic of");
				countryCodes.Add("KW", "Kuwait");
				countryCodes.Add("KG", "Kyrgyz Republic");
				countryCodes.Add("LA", "Laos");
				countryCodes.Add("LV", "Latvia");
				countryCodes.Add("LB", "Lebanon");
				countryCodes.Add("LS", "Lesotho");
				countryCodes.Add("LR", "Liberia");
				countryCodes.Add("LY", "Libya");
				countryCodes.Add("LI", "Liechtenstein");
				countryCodes.Add("LT", "Lithuania");
				countryCodes.Add("LU", "Luxembourg");
				countryCodes.Add("MK", "Macedonia");
				countryCodes.Add("MG", "Madagascar");
				countryCodes.Add("MW", "Malawi");
				countryCodes.Add("MY", "Malaysia");
				countryCodes.Add("MV", "Maldives");
				countryCodes.Add("ML", "Mali");
				countryCodes.Add("MT", "Malta");
				countryCodes.Add("MH", "Marshall Islands");
				countryCodes.Add("MQ", "Martinique");
				countryCodes.Add("MR", "Mauritania");
				countryCodes.Add("MU", "Mauritius");
				countryCodes.Add("YT", "Mayotte");
				countryCodes.Add("MX", "Mexico");
				countryCodes.Add("FM", "Micronesia");
				countryCodes.Add("MD", "Moldova");
				countryCodes.Add("MC", "Monaco");
				countryCodes.Add("MN", "Mongolia");
				countryCodes.Add("MS", "Montserrat");
				countryCodes.Add("MA", "Morocco");
				countryCodes.Add("MZ", "Mozambique");
				countryCodes.Add("MM", "Myanmar");
				countryCodes.Add("NA", "Namibia");
				countryCodes.Add("NR", "Nauru");
				countryCodes.Add("NP", "Nepal");
				countryCodes.Add("NL", "Netherlands");
				countryCodes.Add("AN", "Netherlands Antilles");
				countryCodes.Add("NC", "New Caledonia");
				countryCodes.Add("NZ", "New Zealand");
				countryCodes.Add("NI", "Nicaragua");
				countryCodes.Add("NE", "Niger");
				countryCodes.Add("NG", "Nigeria");
				countryCodes.Add("NU", "Niue");
				countryCodes.Add("NF", "Norfolk Island");
				countryCodes.Add("MP", "Northern Mariana Islands");
				countryCodes.Add("NO", "Norway");
				countryCodes.Add("OM", "Oman");
				countryCodes.Add("PK", "Pakistan");
				countryCodes.Add("PW", "Palau");
				countryCodes.Add("PA", "Panama");
				countryCodes.Add("PG", "Papua New Guinea");
				countryCodes.Add("PY", "Paraguay");
				countryCodes.Add("PE", "Peru");
				countryCodes.Add("PH", "Philippines");
				countryCodes.Add("PN", "Pitcairn");
				countryCodes.Add("PL", "Poland");
				countryCodes.Add("PT", "Portugal");
				countryCodes.Add("PR", "Puerto Rico");
				countryCodes.Add("QA", "Qatar");
				countryCodes.Add("RE", "Reunion");
				countryCodes.Add("RO", "Romania");
				countryCodes.Add("RU", "Russian Federation");
				countryCodes.Add("RW", "Rwanda");
				countryCodes.Add("SH", "Saint Helena");
				countryCodes.Add("KN", "Saint Kitts and Nevis");
				countryCodes.Add("LC", "Saint Lucia");
				countryCodes.Add("PM", "Saint Pierre and Miquelon");
				countryCodes.Add("VC", "Saint Vincent and the Grenadines");
				countryCodes.Add("WS", "Samoa");
				countryCodes.Add("SM", "San Marino");
				countryCodes.Add("ST", "Sao Tome and Principe");
				countryCodes.Add("SA", "Saudi Arabia");
				countryCodes.Add("SN", "Senegal");
				countryCodes.Add("CS", "Serbia and Montenegro");
				countryCodes.Add("SC", "Seychelles");
				countryCodes.Add("SL", "Sierra Leone");
				countryCodes.Add("SG", "Singapore");
				countryCodes.Add("SK", "Slovakia");
				countryCodes.Add("SI", "Slovenia");
				countryCodes.Add("SB", "Solomon Islands");
				countryCodes.Add("SO", "Somalia");
				countryCodes.Add("ZA", "South Africa");
				countryCodes.Add("ES", "Spain");
				countryCodes.Add("LK", "Sri Lanka");
				countryCodes.Add("SD", "Sudan");
				countryCodes.Add("SR", "Suriname");
				countryCodes.Add("SJ", "Svalbard and Jan Mayen");
				countryCodes.Add("SZ", "Swaziland");
				countryCodes.Add("SE", "Sweden");
				countryCodes.Add("CH", "Switzerland");
				countryCodes.Add("SY", "Syria");
				countryCodes.Add("TW", "Taiwan");
				countryCodes.Add("TJ", "Tajikistan");
				countryCodes.Add("TZ", "Tanzania");
				countryCodes.Add("TH", "Thailand");
				countryCodes.Add("TL", "Timor-Leste");
				countryCodes.Add("TG", "Togo");
				countryCodes.Add("TK", "Tokelau");
				countryCodes.Add("TO", "Tonga");
				countryCodes.Add("TT", "Trinidad and Tobago");
				countryCodes.Add("TN", "Tunisia");
				countryCodes.Add("TR", "Turkey");
				countryCodes.Add("TM", "Turkmenistan");
				countryCodes.Add("TC", "Turks and Caicos Islands");
				countryCodes.Add("TV", "Tuvalu");
				countryCodes.Add("UG", "Uganda");
				countryCodes.Add("UA", "Ukraine");
				countryCodes.Add("AE", "United Arab Emirates");
				countryCodes.Add("GB", "United Kingdom");
				countryCodes.Add("US", "United States");
				countryCodes.Add("UY", "Uruguay");
				countryCodes.Add("UZ", "Uzbekistan");
				countryCodes.Add("VU", "Vanuatu");
				countryCodes.Add("VE", "Venezuela");
				countryCodes.Add("VN", "Viet Nam");
				countryCodes.Add("VG", "Virgin Islands, British");
				countryCodes.Add("VI", "Virgin Islands, U.S.");
				countryCodes.Add("WF", "Wallis and Futuna Islands");
				countryCodes.Add("YE", "Yemen");
				countryCodes.Add("ZM", "Zambia");
				countryCodes.Add("ZW", "Zimbabwe");

				// Clearing first means rerunning the patch yields the same set of rows instead of
				// duplicates. From here on, a failure leaves the table with only the rows inserted
				// before it.
				access.TableDataDeleteAll(PTMDBTables.Country);

				// GB is written on its own, ahead of the loop, because Hashtable enumeration order
				// is not defined; this is the only row whose insertion position is fixed.
				szSQL = string.Format("INSERT INTO Country VALUES ('{0}', '{1}')", "GB", countryCodes["GB"]);
				access.PTMDBExecuteFreeSQL(szSQL);
				// Removing GB after inserting it stops the loop below from writing a second GB
				// row.
				countryCodes.Remove("GB");

				IDictionaryEnumerator tmpEnum = countryCodes.GetEnumerator();
				while (tmpEnum.MoveNext())
				{
					// The INSERT has no column list, so it depends on Country having exactly two
					// columns in the order code, name. For example, key AF with value Afghanistan
					// produces INSERT INTO Country VALUES ('AF', 'Afghanistan').
					szSQL = string.Format("INSERT INTO Country VALUES ('{0}', '{1}')", tmpEnum.Key, tmpEnum.Value);
					access.PTMDBExecuteFreeSQL(szSQL);
				}
			}
			catch (System.Exception ex)
			{
				// Only the exception message is logged and the caller receives no error, so to the
				// caller a failed patch looks the same as a successful one.
				PTMCSession.LogEventToFile(ex.Message);
			}
		}

        /// <summary>
        /// Read by ALVORIAPatchVersion. 3.0003m is a decimal literal, so the four-digit minor part
        /// is held exactly, without binary rounding.
        /// </summary>
        private decimal m_version = 3.0003m;
    }
}
