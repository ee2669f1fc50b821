using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using AlteRix.PTMUtils.PTMUtilsGUI;
using AlteRix.PTMUI;
using System.Drawing.Printing;

namespace AlteRix.PTMUtils.PTMUtilsCommon {
	/// <summary>
	/// Summary description for PTMCBinder.
	/// </summary>
	public class PTMCBinder {
		/// <summary>
		/// Validation of Current Form controls
		/// </summary>
		/// <param name="arrControls"></param>
		/// <returns></returns>
		public bool PerformFormLevelValidation(ArrayList arrControls) {
			// Collects one line per empty required field, so the user sees every missing field in
			// a single message instead of one at a time.
			string szMissingFields = "";
			PTMGUIDecorator AFormDecorator = PTMGUIDecorator.Instance;

			DateTime dDateMin = new DateTime(1800,1,1,0,0,0);

			//Check for Required fields
			for(int iCnt = 0; iCnt < arrControls.Count; iCnt++) {
				Control aField = arrControls[iCnt] as Control;
				// Every control in the list must have a non-null Tag; an empty Tag means the
				// control is skipped.
				string szARMKey = aField.Tag.ToString();
				if(szARMKey.Length != 0) {
					PTMGUIControl controlDef = AFormDecorator.GetResourceDef(szARMKey);
					//Check Date Value
					if(aField is DateEdit) {
						DateEdit date = aField as DateEdit;
						// A null or DBNull date is allowed here; only a filled date earlier than
						// 1800-01-01 stops validation, and it stops at once without checking the
						// remaining fields.
						if(date.EditValue != null && date.EditValue != System.DBNull.Value && date.DateTime.CompareTo(dDateMin) < 0) {
							MessageBox.Show(AFormDecorator.GetResourceDef("5018").resourceText + controlDef.resourceText, AFormDecorator.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							return false;
						}
					}

					if(controlDef.resourceIsRequred) {
						//Required Data
						object editValue = null;
						// The control type is matched by its full name, so a subclass of a lookup
						// selector falls through to the DevExpress prefix test below.
						string szTrueWinformName = aField.GetType().ToString();
						if(szTrueWinformName.Equals("AlteRix.PTMUI.UILookUpSelector")) {
							UILookUpSelector lookupControl = aField as UILookUpSelector;
							editValue = lookupControl.EditValue;
						}
						if(szTrueWinformName.Equals("AlteRix.PTMUI.UILookUpSelectorEx")) {
							UILookUpSelectorEx lookupControl = aField as UILookUpSelectorEx;
							editValue = lookupControl.EditValue;
						}
						// Substring(0,15) throws for any type name shorter than 15 characters, so
						// every control in the list needs a full namespace-qualified type.
						if(szTrueWinformName.Substring(0,15).Equals("DevExpress.Xtra")) {
							BaseEdit baseEdit = aField as BaseEdit;
							editValue = baseEdit.EditValue;
						}
						// A blank string counts as missing, as does a control whose type matched
						// none of the checks above, since editValue stays null.
						if(editValue == null || editValue.ToString().Length == 0) {
							szMissingFields += "\r\n\r\n  -  " + controlDef.resourceText;
						}
					}
				}
			}

			//Display Report of errors
			if(szMissingFields.Trim().Length != 0) {
				MessageBox.Show(AFormDecorator.GetResourceDef("5001").resourceText + szMissingFields, AFormDecorator.GetApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Current Form Data Binding
		/// </summary>
		/// <param name="arrControls"></param>
		/// <param name="dsData"></param>
		public void BindControlsToData(ArrayList arrControls, DataSet dsData) {
			for(int iCnt = 0; iCnt < arrControls.Count; iCnt++) {
				Control aField = arrControls[iCnt] as Control;
				string szARMKey = aField.Tag.ToString();
				//Extract DB Table Name
				int iPos = szARMKey.IndexOf(".");
				//Bind only contorls that have a Table & Field Assigned
				if(iPos >= 0) {
					string szTableName = szARMKey.Substring(0,iPos);
					iPos = iPos + 1;
					string szFieldName = szARMKey.Substring(iPos,szARMKey.Length - iPos);
					// Assumes the named table exists and has at least one row; binding always
					// reads and writes row 0.
					DataTable table = dsData.Tables[szTableName];
					if(table.Columns[szFieldName] != null) {
						// A SpinEdit cannot show DBNull, so an empty numeric field is set to 0 in
						// the data before binding.
						if(table.Rows[0][szFieldName].Equals(System.DBNull.Value) && aField is SpinEdit) {
							table.Rows[0][szFieldName] = 0;
						}
						// Clearing first lets the same form be rebound to a newly loaded DataSet
						// without a duplicate EditValue binding.
						aField.DataBindings.Clear();
						aField.DataBindings.Add("EditValue",dsData, szARMKey);
					}
				}
			}
		}

		/// <summary>
		/// Current Form Data Binding
		/// </summary>
		/// <param name="arrControls"></param>
		/// <param name="dsData"></param>
		public void BindControlsToDataReadOnlyData(ArrayList arrControls, DataSet dsData) {
			for(int iCnt = 0; iCnt < arrControls.Count; iCnt++) {
				Control aField = arrControls[iCnt] as Control;
				string szARMKey = aField.Tag.ToString();
				//Extract DB Table Name
				int iPos = szARMKey.IndexOf(".");
				//Bind only contorls that have a Table & Field Assigned
				if(iPos >= 0) {
					string szTableName = szARMKey.Substring(0,iPos);
					iPos = iPos + 1;
					string szFieldName = szARMKey.Substring(iPos,szARMKey.Length - iPos);
					// Unlike BindControlsToData, the table part of the Tag is ignored and the
					// first table of the DataSet is always used.
					DataTable table = dsData.Tables[0];
					if(table.Columns[szFieldName] != null) {
						if(table.Rows[0][szFieldName].Equals(System.DBNull.Value) && aField is SpinEdit) {
							table.Rows[0][szFieldName] = 0;
						}
						aField.DataBindings.Clear();
						aField.DataBindings.Add("EditValue",dsData.Tables[0], szFieldName);
					}
				}
			}
		}


	}
}
