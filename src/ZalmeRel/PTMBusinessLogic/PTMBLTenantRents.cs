/*
 * Keeps the TenantRent schedule of a tenancy in step with its rent and end date, and marks a
 * tenant's rents as paid or unpaid. ProcessTenancies and HandlePreviousTenanciesPeriods load the
 * tenancy and rent rows through the caller's PTMDBAccess. They add rows one payment period at a
 * time, change amounts or drop rows past the end date, then save the whole rent table.
 * SetAllRentsPaymentStatus asks the user through dialogs, clears ad hoc rents in one transaction
 * and rewrites the paid fields in a second one. GetNextPeriod reads the payment term from
 * m_DataTenancyOld, so that field must be loaded before any schedule is built.
 */
using System;
using System.Data;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using System.Windows.Forms;
using ZalmeRel.ALVORIAEntityForms;
using AlteRix.PTMUtils.PTMUtilsCommon;
using AlteRix.PTMUtils.PTMUtilsGUI;


namespace ZalmeRel.PTMBusinessLogic
{
	/// <summary>
	/// Controls the handling of tenant rents period.
	/// </summary>
	public class PTMBLTenantRents
	{
		/// <summary>
		/// Rent rows being edited by ProcessTenancies; RentAddNew appends to it, so it must be
		/// loaded first.
		/// </summary>
		DataTable m_DataRents;
		/// <summary>
		/// Property row used only to copy PropertyName onto new rent rows.
		/// </summary>
		DataTable m_DataProperty;
		/// <summary>
		/// New tenancy values (rent, property, tenant, tenancy id) copied onto each generated rent
		/// row.
		/// </summary>
		DataTable m_DataTenancyNew;
		/// <summary>
		/// Tenancy whose payment term and start day drive GetNextPeriod; it is set by both schedule
		/// methods before any period is computed.
		/// </summary>
		DataTable m_DataTenancyOld;
		/// <summary>
		/// When false, ProcessTenancies shows no final information message, and so it returns false
		/// even after saving.
		/// </summary>
		bool hasMessages = true;
		/// <summary>
		/// Initializes a new instance of the <see cref="PTMBLTenantRents"/> class.
		/// </summary>
		/// <param name="showMessages">if set to <c>true</c> the class will show messages.</param>
		public PTMBLTenantRents(bool showMessages ) 
		{
            // Only the closing information box in ProcessTenancies reads this; the confirmation
            // prompts there are shown regardless.
            hasMessages = showMessages;
		}
        /// <summary>
        /// HandlePreviousTenanciesPeriods
        /// this only effects the same tenancy period that have changs in there rent
        /// that have been entered retrospectivley to the current date
        /// </summary>
        /// <param name="previousTenancyID"></param>
        /// <param name="newTenancyData"></param>
        /// <param name="da"></param>
        /// <returns></returns>
        public bool HandlePreviousTenanciesPeriods(string previousTenancyID, DataTable newTenancyData, PTMDBAccess da)
        {
            // Extends or trims the saved rent rows of one existing tenancy so they match the end
            // date and rent of newTenancyData; both tables are assumed to have at least one row.
            DateTime endDatePrevious = DateTime.MinValue;
            DateTime dateNewEnd = Convert.ToDateTime(newTenancyData.Rows[0]["EndDate"]);
            decimal newRent = Convert.ToDecimal(newTenancyData.Rows[0]["Rent"]);
            // Stored in the field rather than a local so GetNextPeriod can read this tenancy's
            // payment term and start day.
            m_DataTenancyOld = da.TableDataLoad("TenantHistory", new PTMDBParameterSimple("TenantHistoryId", previousTenancyID), false);
            endDatePrevious = Convert.ToDateTime(m_DataTenancyOld.Rows[0]["EndDate"]);
            DataTable dTblRents = da.TableDataLoad("TenantRent", new PTMDBParameterSimple("TenancyId", previousTenancyID), false);

            // Only a strictly later end date counts as an extension; an equal end date falls into
            // the else branch, where no row is dated after it, so nothing changes.
            if (dateNewEnd.CompareTo(endDatePrevious) > 0) //entended
            {
                string sql = "select max(DateOwed) from TenantRent where tenancyID=@PARAM_1";
                // Generation continues from the latest DateOwed held in the database, not from the
                // last row in the loaded table, which may be unsorted.
                DateTime lastPayDate = Convert.ToDateTime(da.TableDataLoadFreeSQL(sql, "a", new System.Collections.ArrayList(new object[] { previousTenancyID })).Rows[0][0]);

                DateTime dated = Convert.ToDateTime(dTblRents.Rows[0]["DateOwed"]);
                // New rows start as copies of the first existing rent row, so tenant, property and
                // tenancy fields carry over; this needs at least one row.
                object[] items = dTblRents.Rows[0].ItemArray;
                while (1 == 1)
                {
                    // Stepping before the test means the latest existing date is never duplicated,
                    // and a period landing exactly on the new end date is still added.
                    lastPayDate = GetNextPeriod(lastPayDate);
                    if (lastPayDate.CompareTo(dateNewEnd) > 0) break;
                    DataRow drRow = dTblRents.NewRow();
                    drRow.ItemArray = items;
                    //rent entries BEFORE THE NEW END DATE
                    drRow["AmountOwed"] = newRent;
                    drRow["AmountPaid"] = 0;
                    // Clears the key copied from the first row so the new row does not share that
                    // row's id.
                    drRow["TenantRentId"] = "";
                    drRow["DateOwed"] = lastPayDate;
                    drRow["DatePaid"] = DBNull.Value;
                    drRow["BadDebt"] = false;
                    drRow["TenantRentAdHoc"] = false;
                    dTblRents.Rows.Add(drRow);
                }
            }
            else //shortened
            {
                // Removes every row owed after the new end date; a row dated on the end date
                // itself is kept.
                for (int jj = 0; jj < dTblRents.Rows.Count; jj++)
                {
                    DateTime dated = Convert.ToDateTime(dTblRents.Rows[jj]["DateOwed"]);
                    if (dateNewEnd.CompareTo(dated) < 0)
                    {
                        dTblRents.Rows[jj].Delete();
                    }
                }
            }
            // One save writes the added and deleted rows together.
            da.TableDataSave(dTblRents, "TenantRentId", null);
            return true;
        }
        /// <summary>
        /// SetAllRentsPaymentStatus
        /// </summary>
        /// <param name="bPayed"></param>
        /// <param name="tenantId"></param>
        public void SetAllRentsPaymentStatus(bool bPayed, string tenantId)
        {
            // bAdhocOnly is set only on the paid path, when the user picks
            // paid-to-current-date-only; it narrows both the ad hoc cleanup and the later marking.
            bool bAdhocOnly = false;
            string message = "";
            if (bPayed)
            {
                FormDialogTenantMakeRentsPaidOptions formOptions = new FormDialogTenantMakeRentsPaidOptions();
                // Cancelling the options dialog returns before anything is loaded or changed.
                if (formOptions.ShowDialog(PTMCSession.SessionInstance.MainForm) == DialogResult.Cancel)
                {
                    return;
                }
                if (formOptions.HaveRentsPaidToCurrentDateOnly)
                {
                    bAdhocOnly = true;
                }
                formOptions.Dispose();
                formOptions = null;
            } else
            {
                // Marking as unpaid asks for a yes/no confirmation instead of showing the options
                // dialog.
                message = PTMGUIDecorator.Instance.GetResourceDef("5034").resourceText;
                if (MessageBox.Show(message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }
            PTMDBParameterSimple ptmParam = null;
            PTMDBAccess da = new PTMDBAccess();
            DataTable dTblRents;
            if (bAdhocOnly)
            {
                // Restricted mode loads only this tenant's ad hoc rents already due (DateOwed up
                // to now), joined to PropertyDetail for the property name.
                dTblRents = da.TableDataLoadFreeSQL(@"
	select
		TenantRent.TenantRentId,
		TenantRent.TenantRentAdHoc,
		TenantRent.TenantId,
		TenantRent.PropertyId,
		TenantRent.TenancyId,
		TenantRent.AmountOwed,
		TenantRent.DateOwed,
		TenantRent.AmountPaid,
		TenantRent.DatePaid,
		TenantRent.BadDebt,
		TenantRent.Notes,
		TenantRent.DateOwedEnd,
		PropertyDetail.PropertyName
	from
		TenantRent,
		PropertyDetail
	where
		TenantRent.PropertyId	= PropertyDetail.PropertyId
		and TenantRent.TenantId		= @PARAM_1
		and TenantRent.DateOwed		<= NOW
		and TenantRent.TenantRentAdHoc = True
	order by
		TenantRent.DateOwed,
		TenantRent.DatePaid
	", "TenantRent", new System.Collections.ArrayList(new object[] { tenantId }));
			} else
            {
                // ptmParam is kept so the delete below in full mode matches exactly the rows
                // loaded here: every ad hoc rent of the tenant.
                ptmParam = new PTMDBParameterSimple("TenantRentAdHoc", true);
                ptmParam.Add("TenantId", tenantId);
                dTblRents = da.TableDataLoad("TenantRent", ptmParam, false);
            }
            // Ad hoc rents are removed, after a second confirmation, before statuses are
            // rewritten; answering No returns without touching any rows.
            if (dTblRents.Rows.Count != 0)
            {
                if (MessageBox.Show(PTMGUIDecorator.Instance.GetResourceDef("5103").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.No)
                {
                    return;
                }
                try
                {
                    // Both deletes share one transaction, so rents and their linked ad hoc detail
                    // rows are either removed together or not at all.
                    da.TransactionStart();
                    if (bAdhocOnly)
                    {
                        // Mirrors the restricted load query; single quotes in the id are doubled
                        // so it stays inside the quoted literal, and a null id becomes empty.
                        string query = string.Format("delete from TenantRent where TenantRentAdHoc = true and TenantId = '{0}' and DateOwed <= NOW", (tenantId ?? "").Replace("'", "''"));
                        da.PTMDBExecuteFreeSQL(query);
                    }
                    else
                    {
                        da.TableDataDelete("TenantRent", "TenantRentId", ptmParam, null);
                    }
                    // Removes TenantRentAdHoc detail rows whose rent row no longer exists,
                    // including any left by the delete just run.
                    string query2 = "delete from TenantRentAdHoc where TenantRentAdHocRentIdDetail not in(select TenantRentId from TenantRent)";
                    da.PTMDBExecuteFreeSQL(query2);
                    da.TransactionCommit();
                }
                catch (Exception e)
                {
                    // On failure the error is logged with the loaded rows, the transaction is
                    // undone and the method stops before any status is changed.
                    PTMCSession.LogEventToFile(e, dTblRents);
                    da.TransactionRollBack();
                    MessageBox.Show(e.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // Reloads all remaining rents of the tenant, ad hoc or not, so the deleted rows are
            // not saved back.
            dTblRents = da.TableDataLoad("TenantRent", new PTMDBParameterSimple("TenantId", tenantId), false);
            if (dTblRents.Rows.Count == 0)
            {
                return;
            }
            // Paid sets AmountPaid to AmountOwed, DatePaid to DateOwed and clears BadDebt; unpaid
            // zeroes AmountPaid and clears DatePaid without touching BadDebt.
            for (int i = 0; i < dTblRents.Rows.Count; i++)
            {
                if (bPayed)
                {
                    dTblRents.Rows[i]["AmountPaid"] = dTblRents.Rows[i]["AmountOwed"];
                    dTblRents.Rows[i]["DatePaid"] = dTblRents.Rows[i]["DateOwed"];
                    dTblRents.Rows[i]["BadDebt"] = false;
                }
                else
                {
                    dTblRents.Rows[i]["AmountPaid"] = 0;
                    dTblRents.Rows[i]["DatePaid"] = DBNull.Value;
                }

                DateTime dDateOwed = Convert.ToDateTime(dTblRents.Rows[i]["DateOwed"]);
                // In paid-to-current-date mode, rows owed after now are set back to unpaid, so
                // only rents already due end up paid.
                if (bAdhocOnly && dDateOwed.CompareTo(DateTime.Now) > 0)
                {
                    dTblRents.Rows[i]["AmountPaid"] = 0;
                    dTblRents.Rows[i]["DatePaid"] = DBNull.Value;
                }
            }
            try
            { 
                // The status update has its own transaction, separate from the delete above; a
                // failure here leaves the deletions committed.
                da.TransactionStart();
                da.TableDataSave(dTblRents, "TenantRentId", null);
                da.TransactionCommit();
            }
            catch (Exception e)
            {
                PTMCSession.LogEventToFile(e, dTblRents);
                da.TransactionRollBack();
                MessageBox.Show(e.Message, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// ProcessTenancies
        /// </summary>
        /// <param name="da"></param>
        /// <param name="dTblTenancyOld"></param>
        /// <param name="dTblTenancyNew"></param>
        /// <returns></returns>
        public bool ProcessTenancies(PTMDBAccess da, DataTable dTblTenancyOld, DataTable dTblTenancyNew)
		{
            // Returns true only when rent rows were processed and the final message was shown;
            // every early exit and every silent run returns false.
            bool bRet = false;
            string sMessage = "";
            string sPropertyId = "";
            decimal decOldRent = 0;
            decimal decNewRent = 0;
			m_DataTenancyNew = dTblTenancyNew;
			m_DataTenancyOld = dTblTenancyOld;
			DateTime oldStartDate;
			DateTime oldEndDate;
			//Not an extension, but add from start.
			if (m_DataTenancyOld == null || m_DataTenancyOld.Rows[0]["TenantHistoryId"].ToString().Length == 0)
			{
				oldEndDate = DateTime.MinValue;
				m_DataTenancyOld = m_DataTenancyNew;
			} else
			{
				oldEndDate = (DateTime)m_DataTenancyOld.Rows[0]["EndDate"];
                decOldRent = (decimal)(m_DataTenancyOld.Rows[0]["Rent"]);
            }
			sPropertyId = m_DataTenancyNew.Rows[0]["PropertyId"].ToString();
			oldStartDate = (DateTime)m_DataTenancyOld.Rows[0]["StartDate"];
			DateTime newEndDate = (DateTime)m_DataTenancyNew.Rows[0]["EndDate"];
            decNewRent = (decimal)(m_DataTenancyNew.Rows[0]["Rent"]); 
            //No change, skip
            if (decNewRent == decOldRent && newEndDate.CompareTo(oldEndDate) == 0){ return bRet; }
			m_DataProperty = da.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PropertyId", sPropertyId), false);
			PTMDBParameterSimple ptmP = new PTMDBParameterSimple("TenantId", m_DataTenancyOld.Rows[0]["TenantId"]) ;
			ptmP.Add("PropertyId", sPropertyId);
			ptmP.Add("TenancyId", m_DataTenancyOld.Rows[0]["TenantHistoryId"].ToString());
			// Existing rents are matched on tenant, property and the old tenancy id.
			m_DataRents = da.TableDataLoad("TenantRent", ptmP, false);
            // Each of the five checks below covers one mix of rent change and end date move; the
            // same-rent, same-date mix has already returned. A No answer leaves the rent rows
            // untouched, and each case picks the message shown once the rows are saved.
            if (m_DataRents.Rows.Count != 0)
            {
                //RENT CHANGE (Rent different, same end date)
                if (decNewRent != decOldRent && newEndDate.CompareTo(oldEndDate) == 0)
                {
                    if (MessageBox.Show(PTMGUIDecorator.Instance.GetResourceDef("5033").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return bRet;
                    }
                    sMessage = PTMGUIDecorator.Instance.GetResourceDef("5029").resourceText;
                }
                //SHORTENED (Rent same, earlier end date)
                if (decNewRent == decOldRent && newEndDate.CompareTo(oldEndDate) < 0)
                {
                    if (MessageBox.Show(PTMGUIDecorator.Instance.GetResourceDef("5025").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return bRet;
                    }
                    sMessage = PTMGUIDecorator.Instance.GetResourceDef("5026").resourceText;
                }
                //EXTENSION (Rent same, later end date)
                if (decNewRent == decOldRent && newEndDate.CompareTo(oldEndDate) > 0)
                {
                    if (MessageBox.Show(PTMGUIDecorator.Instance.GetResourceDef("5023").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return bRet;
                    }
                    sMessage = PTMGUIDecorator.Instance.GetResourceDef("5024").resourceText;
                }
                //EXTENSION RENT CHANGE (Rent different, later end date)
                if (decNewRent != decOldRent && newEndDate.CompareTo(oldEndDate) > 0)
                {
                    if (MessageBox.Show(PTMGUIDecorator.Instance.GetResourceDef("5027").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return bRet;
                    }
                    sMessage = PTMGUIDecorator.Instance.GetResourceDef("5030").resourceText;
                }
                //SHORTENED RENT CHANGE (Rent different, earlier end date)
                if (decNewRent != decOldRent && newEndDate.CompareTo(oldEndDate) < 0)
                {
                    if (MessageBox.Show(PTMGUIDecorator.Instance.GetResourceDef("5031").resourceText, PTMGUIDecorator.Instance.GetApplicationTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return bRet;
                    }
                    sMessage = PTMGUIDecorator.Instance.GetResourceDef("5032").resourceText;
                }
            }//end n Rent Rows
			// With no rent rows yet the whole schedule is built from the tenancy start date.
			if (m_DataRents.Rows.Count == 0)
			{   //If Payment terms is one off fixed Payment, create a single rent entry only
                string payTermId = m_DataTenancyOld.Rows[0]["TenantPaymentTermId"].ToString(); //tenancy payment term check
                // Term "8" gets one row owed on the start date; GetNextPeriod would throw for this
                // id, so RentAddNew is not used here.
                if (payTermId.Equals("8"))
                {
                    //insert a single entry rent payment so tenants can see what they SHOULD pay- expected payment dated at tenancy start date
                    DataRow drR = m_DataRents.NewRow();
                    drR["AmountOwed"] = m_DataTenancyNew.Rows[0]["Rent"];
                    drR["AmountPaid"] = 0;
                    drR["BadDebt"] = false;
                    drR["DateOwed"] = oldStartDate;
                    drR["DatePaid"] = DBNull.Value;
                    drR["PropertyId"] = m_DataTenancyNew.Rows[0]["PropertyId"];
                    drR["PropertyName"] = m_DataProperty.Rows[0]["PropertyName"];
                    drR["TenancyId"] = m_DataTenancyNew.Rows[0]["TenantHistoryId"];
                    drR["TenantId"] = m_DataTenancyNew.Rows[0]["TenantId"];
                    // The end date is set one day before DateOwed, unlike the generated rows,
                    // whose end falls one day before the next period.
                    drR["DateOwedEnd"] = oldStartDate.Subtract(new TimeSpan(1, 0, 0, 0));
                    m_DataRents.Rows.Add(drR);
                }
                else
                {
                   RentAddNew(oldStartDate, newEndDate);
                }
				sMessage = PTMGUIDecorator.Instance.GetResourceDef("5022").resourceText;
			} else //existing tenant
            {
				// A new rent value is written to every existing row, including periods already
				// owed or paid.
				if (decNewRent != decOldRent) //NEW RENT VALUE CHECK
				{
					for (int i = 0; i < m_DataRents.Rows.Count; i++)
					{
						m_DataRents.Rows[i]["AmountOwed"] = decNewRent;
					}
				}
				// An extension continues from the period after the latest DateOwed, found through
				// the view sorted by date.
				if (newEndDate.CompareTo(oldEndDate) > 0) //should I insert extra rows
                {
					m_DataRents.DefaultView.Sort = "DateOwed ASC";
					// DefaultView here is sorted by DateOwed ascending, so its last row holds the
					// latest date owed.
					DateTime d = (DateTime)m_DataRents.DefaultView[m_DataRents.Rows.Count-1]["DateOwed"];
					d = GetNextPeriod(d);
					RentAddNew(d, newEndDate);
				}
				// A shortened tenancy loses rows dated after the new end date; rows with an empty
				// DateOwed are skipped to avoid a failed cast.
				if (newEndDate.CompareTo(oldEndDate) < 0) 
                {
                    for (int i = 0; i < m_DataRents.Rows.Count; i++)
                    {
                        if (m_DataRents.Rows[i]["DateOwed"].ToString().Length != 0)
                        {
                            if (((DateTime)m_DataRents.Rows[i]["DateOwed"]).CompareTo(newEndDate) > 0)
                            {
                                m_DataRents.Rows[i].Delete();
                            }
                        }
                    }
				}
			}
			// One save writes changed amounts, new rows and deletions; the returned table replaces
			// the field.
			m_DataRents = da.TableDataSave(m_DataRents, "TenantRentId", null);
            if (hasMessages && sMessage.Length != 0)
            {
                MessageBox.Show(sMessage, PTMGUIDecorator.Instance.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                bRet=true;
            }
            return bRet;
        }
        /// <summary>
        /// RentAddNew
        /// </summary>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        private void RentAddNew(DateTime dateStart, DateTime dateEnd)
		{
			// Adds one row per period while the period start is before dateEnd; equal dates add
			// nothing. Weekly, starting on the 1st and ending on the 20th gives rows owed on the
			// 1st, 8th and 15th, then the 22nd stops the loop.
			while(dateEnd.CompareTo(dateStart) > 0)
			{
				DataRow drR = m_DataRents.NewRow();
				// Rent and ids come from the new tenancy and the name from m_DataProperty, so both
				// must be loaded first.
				drR["AmountOwed"] = m_DataTenancyNew.Rows[0]["Rent"];
				drR["AmountPaid"] = 0;
				drR["BadDebt"] = false;
				drR["DateOwed"] = dateStart;
				drR["DatePaid"] = DBNull.Value;
				drR["PropertyId"] = m_DataTenancyNew.Rows[0]["PropertyId"];
				drR["PropertyName"] = m_DataProperty.Rows[0]["PropertyName"];
				drR["TenancyId"] = m_DataTenancyNew.Rows[0]["TenantHistoryId"];
				drR["TenantId"] = m_DataTenancyNew.Rows[0]["TenantId"];
                //Rent period end date
                dateStart = GetNextPeriod(dateStart);
                // Each row covers up to the day before the next period, so the last row can run
                // past dateEnd: the row owed on the 15th above ends on the 21st.
                drR["DateOwedEnd"] = dateStart.Subtract(new TimeSpan(1, 0, 0, 0));
				m_DataRents.Rows.Add(drR);
			}
		}
        /// <summary>
        /// GetNextPeriod
        /// </summary>
        /// <param name="dateStart"></param>
        /// <returns></returns>
		private DateTime GetNextPeriod(DateTime dateStart) 
		{
			// The term and anchor day come from m_DataTenancyOld, so the same tenancy's term
			// governs every step of a schedule.
			string termId = m_DataTenancyOld.Rows[0]["TenantPaymentTermId"].ToString();
			int dayStart = Convert.ToDateTime(m_DataTenancyOld.Rows[0]["StartDate"]).Day;
			bool isMonth = false;
			// Ids 1, 2 and 3 add 7, 14 and 28 days; 4, 5, 6 and 7 add 1, 3, 6 and 12 months, and
			// only these month-based terms get the day correction below.
			switch(termId)
			{
				case "6":
					dateStart = dateStart.AddMonths(6);
					isMonth = true;
					break;
				case "7":
					dateStart = dateStart.AddYears(1);
					isMonth = true;
					break;
				case "5":
					dateStart = dateStart.AddMonths(3);
					isMonth = true;
					break;
				case "3":
					dateStart = dateStart.AddDays(28);
					break;
				case "4":
					dateStart = dateStart.AddMonths(1);
					isMonth = true;
					break;
				case "2":
					dateStart = dateStart.AddDays(14);
					break;
				case "1":
					dateStart = dateStart.AddDays(7);
					break;
				default:
                    // Any other id, including "8", is logged with the tenancy row and thrown,
                    // which aborts schedule building in the caller.
                    Exception exV = new Exception("No valid period. The term ID is invalid: " + termId);
                    PTMCSession.LogEventToFile(exV, m_DataTenancyOld);
					throw exV;
			}
			// Moves month-based dates back to the tenancy start day, or to the month's last day
			// when that day does not exist. With start day 31, monthly: the 31st of January
			// becomes the last day of February, and adding a month to the 28th of February gives
			// the 28th of March, which is moved back to the 31st.
			if(isMonth && dateStart.Day != dayStart)
			{
				if(dayStart < DateTime.DaysInMonth(dateStart.Year, dateStart.Month))
				{
					dateStart = new DateTime(dateStart.Year, dateStart.Month, dayStart);
				} else
				{
					dateStart = new DateTime(dateStart.Year, dateStart.Month, DateTime.DaysInMonth(dateStart.Year, dateStart.Month));
				}
			}
			return dateStart;
		}
	}
}
