/*
 * Static helpers for converting between meters and feet with one fixed factor, loosely checking
 * the format of e-mail addresses and URLs, and asking the database whether any income tax rows
 * exist for a year. The methods share only the conversion factor and need no particular call
 * order.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors;


using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;



 namespace AlteRix.PTMUtils.PTMUtilsCommon
{
    /// <summary>
    /// Summary description for PTMBLCommonUtilities.
    /// </summary>

    public class PTMBLCommonUtilities
    {
        // declare
        private static decimal MF_PROPRTION = 3.281m;
  
        //*
        // Purpose: convert meters to feets
        //*
        public static decimal ConvertMeterToFeet(decimal meters)
        {
            // Multiplies by the shared factor 3.281, so 10 meters gives 32.810 feet.
            return meters * MF_PROPRTION;
           
        }


        //*
        // Purpose: convert feets to meters
        //*
        public static decimal ConvertFeetToMeter(decimal feets)
        {
            // Divides by the same factor, so 32.81 feet gives 10 meters.
            return feets / MF_PROPRTION;

        }



        //*
		// Function: TestForValidEMail
		// Purpose: Returns true if 'strEmailAddress' is valid; otherwise returns false. 
		// Arguments: strEmailAddress.
		//*
        public static bool TestForValidEMail(string strEmailAddress)
        {
            if (strEmailAddress == "")
            {
                return false;
            }
            if (strEmailAddress.Trim().Length == 0)
            {
                return false;
            }
            int intAtLocation = strEmailAddress.IndexOf("@");
            int intPeriodLocation = strEmailAddress.LastIndexOf(".");
            if (strEmailAddress.IndexOf("@") != strEmailAddress.LastIndexOf("@"))
            {
                return false;
            }
            // A last period before the @ means the part after the @ has no dot.
            if (intPeriodLocation < intAtLocation)
            {
                return false;
            }
            if (intAtLocation <= 0)
            {
                return false;
            }
            if (intPeriodLocation <= 0)
            {
                return false;
            }
            if (intAtLocation == strEmailAddress.Length - 1)
            {
                return false;
            }
            if (intPeriodLocation == strEmailAddress.Length - 1)
            {
                return false;
            }
            if (strEmailAddress.Length == 2)
            {
                return false;
            }
            if (intAtLocation + 1 == intPeriodLocation)
            {
                return false;
            }
            if (strEmailAddress.IndexOf(" ") > 0)
            {
                return false;
            }
            return true;
        }



        //*
        // Purpose: Checks for a valid URL.
        //*
        public static bool TestForValidURL(string strURL)
        {
            string pattern = @"http://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?";
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(pattern);
            return reg.IsMatch(strURL);
        }


        //*
        // Purpose: Checks year for presence
        //*
        public static bool HasThisYearTaxBand(int year)
        {
             PTMDBAccess DA = new PTMDBAccess();

             // Only the row count for the year is used, so one matching tax band is enough for
             // true.
             System.Data.DataTable dtFrom = DA.TableDataLoad("IncomeTax",  new PTMDBParameterSimple("TaxYear", year), false);
              DA = null;
              //if there are rows for the year
              return  dtFrom.Rows.Count > 0;
              
        }




    }
}
