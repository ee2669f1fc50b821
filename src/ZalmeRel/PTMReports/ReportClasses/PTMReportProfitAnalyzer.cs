/*	FILE			: PTMReportProfitAnalyzer.cs
	DESCRIPTION		: this class proceeds the profit analyzer report
	CLASSES			: 
		#PTMReportProfitAnalyzer

	NOTES			: get the user's percentage toluate the total profit and the user property price

*/


//-------------------------------------------------
// IMPORT NAMESPACES
//
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using DataDynamics.ActiveReports.Viewer;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;
//-------------------------------------------------

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// Profit report that asks the user for a sale date, price and share, then totals purchase,
	/// selling and capital costs against the sale and purchase prices.
	/// </summary>
	public class  PTMReportProfitAnalyzer 	: PTMReportBase
	{
		#region PRIVATE VARIABLES 
		private	string	m_PropertyId	="";
		#endregion

		#region PROPERTIES

		public override object ReportParameter
		{	set{	
				m_PropertyId	= value.ToString();
			}
		}

		#region CONSTANTS 
		/// <summary>
		/// the SQL to get the purchase maintenance costs
		/// </summary>
		private const string SQL_PURCHASE_COST =
											@"
	select
		IIF(PurchaseFee.Amount is NULL,0, PurchaseFee.Amount) as Amount,
		PurchaseFeeDesc.Description
	from
		PurchaseFee,
		PurchaseFeeDesc
	where
		PurchaseFee.PurchaseDescId	= PurchaseFeeDesc.PurchaseDescId
	and PurchaseFee.PropertyId		= @PARAM_1
	";
		/// <summary>
		/// the SQL to get the selling maintenance costs
		/// </summary>
		private const string SQL_SELLING_COST =	
											@"
	select
		IIF(SellingFee.Cost is NULL, 0 , SellingFee.Cost) as Cost,
		SellingFeeDesc.Description
	from
		SellingFee,
		SellingFeeDesc
	where
		SellingFee.SellingFeeDescId = SellingFeeDesc.SellingFeeDescId
	and SellingFee.PropertyId		= @PARAM_1
	";
		/// <summary>
		/// the SQL to get the captial maintenance costs
		/// </summary>
		private const string SQL_CAPITAL_COST = 
											@"
	select
		PropertyMaintenance.PropMaintenanceDescription,
		IIF(PropertyMaintenance.PropMaintenanceCost is NULL, 0, PropertyMaintenance.PropMaintenanceCost) as PropMaintenanceCost
	from
		PropertyMaintenance
	where
		PropertyMaintenance.PropMaintenancePropertyID	= @PARAM_1
	and PropertyMaintenance.PropMaintenanceTypeCostId	= @PARAM_2
	";
		/// <summary>
        /// the column that holds the total purchase cost.
        /// </summary>
        private const string COL_TOTAL_PURCHASE_COST = "totalPuchase";
        /// <summary>
        /// the column that holds the total selling cost.
        /// </summary>
        private const string COL_TOTAL_SELLING_COST = "totalSelling";
        /// <summary>
        /// the column that holds the total capital cost.
        /// </summary>
        private const string COL_TOTAL_CAPITAL_COST = "totalCapital";
        /// <summary>
        /// the column that holds the profit.
        /// </summary>
        private const string COL_TOTAL_PROFIT = "totalProfit";
        /// <summary>
        /// the column that holds the user's share of the profit.
        /// </summary>
        private const string COL_TOTAL_PROFIT_PERCENT = "totalProfitPercent";
        /// <summary>
        /// the column that holds the profit percentange.
        /// </summary>
        private const string COL_PERCENT = "percentage";
        /// <summary>
        /// the column that holds the diplayed message.
        /// </summary>
        private const string COL_MESSAGE = "messageCol";

		#endregion

		#endregion

		#region PUBLIC METHODS 


		/// <summary>
		/// The constructor does nothing; the property id arrives through ReportParameter before
		/// ProcessReport runs.
		/// </summary>
		public PTMReportProfitAnalyzer ()
		{
		}


		/// <summary>
		/// Returns null if the user cancels the dialog.
		/// </summary>
		public override  DataSet ProcessReport()
		{	/// the dataset to be returned.
            DataSet				toRet				= new DataSet();	
			/// the database access.
            PTMDBAccess			PTMDB				= new PTMDBAccess();
			/// the helper for reports.
            PTMReportHelper		m_PTMReportHelper	= new PTMReportHelper();
			/// the helper for the common needs.
            PTMCHelpers			m_PTMCHelpers		= new PTMCHelpers();
			/// the property data table of the specific property.
            DataTable			PropertyDT			= null;
			/// the report date parameter.
            DateTime			daSelectedDate		= DateTime.MinValue;
            /// the sold price.
            decimal				currSoldPrice		= -1;
			/// the percentage of profit.
            decimal				percentage			= 0;
			/// the total of purchase fees.
            decimal				totalPurchaseFee	= 0;
			/// the total of selling fees.
            decimal				totalSellingFee		= 0;
			/// the total of capital costs.
            decimal				totalCapital		= 0;

            /// open the report dialog.
            ZalmeRel.ALVORIAEntityForms.FormDialogReportProfitAnalyzer dig
                    = new ZalmeRel.ALVORIAEntityForms.FormDialogReportProfitAnalyzer();
            // The dialog gets the property id before it is shown.
            dig.ReportPropertyId = m_PropertyId;
			/// if the user cancels exit the report processing and return null.
            if (dig.ShowDialog(PTMCSession.SessionInstance.MainForm)==DialogResult.Cancel)
                return null;

            // The dialog values are read before Dispose, since they are not available afterwards.
            percentage		= dig.ReportPercentage;
            daSelectedDate	= dig.ReportDate;
            currSoldPrice	= dig.ReportPrice;
            dig.Dispose();
            dig = null;

			// load the property details.
            PropertyDT		= PTMDB.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PropertyId", m_PropertyId), true);

			// load the address data set.
            DataTable DT	= PTMDB.TableDataLoad("Address", new PTMDBParameterSimple("AddressId", PropertyDT.Rows[0]["AddressId"]), true);
            DT				= m_PTMReportHelper.FlatternAddressData(DT);

			// get the purchase details.
            DataTable PurchaseDT = PTMDB.TableDataLoad("Purchase", new PTMDBParameterSimple("PropertyId", m_PropertyId), true);

			// get the seolling details.
            DataTable SellingDT = PTMDB.TableDataLoad("Selling", new PTMDBParameterSimple("PropertyId", m_PropertyId), true);
			/// if the selecteddate is set fill it in the selling cost.
            if (daSelectedDate.CompareTo(DateTime.MinValue) != 0)
                SellingDT.Rows[0]["DateSold"] = daSelectedDate;
			/// if the user has set a price to overroot the existing one.
            if (currSoldPrice >= 0)
                SellingDT.Rows[0]["SellingPrice"] = currSoldPrice;
			else{	
				// A null selling price is treated as zero so the profit sum never hits DBNull.
				if (SellingDT.Rows[0]["SellingPrice"] == DBNull.Value)
					SellingDT.Rows[0]["SellingPrice"] = 0;
                currSoldPrice = Convert.ToDecimal(SellingDT.Rows[0]["SellingPrice"]);
			}

			// A null purchase price is likewise treated as zero.
			if (PurchaseDT.Rows[0]["PurchasePrice"] == DBNull.Value)
				PurchaseDT.Rows[0]["PurchasePrice"] = 0;
            decimal	purchasePrice = Convert.ToDecimal(PurchaseDT.Rows[0]["PurchasePrice"]);

            //sum up the purchase fees
            DataTable purchaseCostDT = PTMDB.TableDataLoadFreeSQL(SQL_PURCHASE_COST, "PurchaseFee", new ArrayList((new String[] { m_PropertyId })));
            // The SQL already turns null fee amounts into zero, so Convert.ToDecimal never sees
            // DBNull here; the same holds for the two loops below.
            for (int i = 0; i < purchaseCostDT.Rows.Count; i++)
                totalPurchaseFee += Convert.ToDecimal(purchaseCostDT.Rows[i]["Amount"]);
            //sum up the selling Cost
            DataTable sellingCostDT = PTMDB.TableDataLoadFreeSQL(SQL_SELLING_COST, "SellingFee", new ArrayList((new String[] { m_PropertyId })));
            for (int i = 0; i < sellingCostDT.Rows.Count; i++)
                totalSellingFee += Convert.ToDecimal(sellingCostDT.Rows[i]["Cost"]);
            //-------------------------------


            //sum up the captial cost
            DataTable captialCostDT = PTMDB.TableDataLoadFreeSQL(SQL_CAPITAL_COST, "PropertyMaintenance", new ArrayList((new String[] { m_PropertyId,"3"})));
            // Only maintenance rows whose cost type id is "3" are summed as capital costs.
            for (int i = 0; i < captialCostDT.Rows.Count; i++)
                totalCapital += Convert.ToDecimal(captialCostDT.Rows[i]["PropMaintenanceCost"]);
            //-------------------------------
            //merge the tables
            PropertyDT = m_PTMCHelpers.Merge2Tables(PropertyDT, DT, true, true);
            // Purchase and selling rows are merged after the address, each onto the single
            // property row.
            PropertyDT = m_PTMCHelpers.Merge2Tables(PropertyDT, PurchaseDT, false, true);
            PropertyDT = m_PTMCHelpers.Merge2Tables(PropertyDT, SellingDT, false, true);


            // Example: sold 200000, bought 150000, purchase fees 3000, capital 5000, selling fees
            // 2000 gives profit 40000.
            decimal profit = currSoldPrice - purchasePrice - totalPurchaseFee - totalCapital - totalSellingFee;
            string errorMessage = "";
            // A profit of exactly zero takes the same message as a gain.
            if (profit >= 0)
                errorMessage = PTMGUIDecorator.Instance.GetResourceDef("5055").resourceText;
            else
                errorMessage = PTMGUIDecorator.Instance.GetResourceDef("5068").resourceText;
            //add the calculation fields
            PropertyDT.Columns.Add(COL_TOTAL_CAPITAL_COST, typeof(decimal));
            // The calculated columns are added after the merges so Merge2Tables does not have to
            // carry them.
            PropertyDT.Columns.Add(COL_TOTAL_PURCHASE_COST, typeof(decimal));
            PropertyDT.Columns.Add(COL_TOTAL_SELLING_COST, typeof(decimal));
            PropertyDT.Columns.Add(COL_TOTAL_PROFIT, typeof(decimal));
            PropertyDT.Columns.Add(COL_TOTAL_PROFIT_PERCENT, typeof(decimal));
            PropertyDT.Columns.Add(COL_PERCENT, typeof(string));
            PropertyDT.Columns.Add(COL_MESSAGE, typeof(string));

            PropertyDT.Rows[0][COL_TOTAL_CAPITAL_COST] = totalCapital;
            PropertyDT.Rows[0][COL_TOTAL_SELLING_COST] = totalSellingFee;
            PropertyDT.Rows[0][COL_TOTAL_PURCHASE_COST] = totalPurchaseFee;
            PropertyDT.Rows[0][COL_TOTAL_PROFIT] = profit;
            // The share is profit divided by 100 then times the percentage, e.g. 40000 / 100 * 50
            // = 20000; a loss gives a negative share.
            PropertyDT.Rows[0][COL_TOTAL_PROFIT_PERCENT] = profit / 100 * percentage;
            // The percentage always shows two decimal places, e.g. 50 becomes "50.00%", followed
            // by the report resource text.
            PropertyDT.Rows[0][COL_PERCENT] = percentage.ToString("0.#0")+ "%" +PTMGUIDecorator.Instance.GetResourceDefReport("0052_");
            PropertyDT.Rows[0][COL_MESSAGE] = errorMessage;
            // AcceptChanges marks the filled row as unchanged before it is handed to the report.
            PropertyDT.AcceptChanges();

            toRet.Tables.Add(PropertyDT);
            // The cost tables are returned alongside the summary so the report can list each fee
            // line.
            toRet.Tables.Add(sellingCostDT);
            toRet.Tables.Add(purchaseCostDT);
            toRet.Tables.Add(captialCostDT);
			return toRet;
		}

		#endregion
	}

}
