/*
 * Builds the data of an inventory list for one property. ProcessReport takes the property id from
 * the tenancy row, or from SelectProperty when no tenancy was given. It then loads that property's
 * detail row and its rooms, ordered by room name. The result is a DataSet holding the
 * PropertyDetail and Room tables. Null is returned when the tenancy is not found, no property is
 * chosen, or the property row does not exist.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using AlteRix.ALVORIAEntity;
using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;
using ZalmeRel.ALVORIAEntityForms;

namespace ZalmeRel.PTMReports.ReportClasses
{
	/// <summary>
	/// The inventory list of a let property: the property and its rooms. ReportParameter is the
	/// tenancy (TenantHistoryId) whose property is listed, or empty to choose a property of the
	/// current portfolio; null is returned when nothing is chosen.
	/// </summary>
	public class PTMReportInventoryList : PTMReportBase
	{
		private string m_TenancyId = "";

		public PTMReportInventoryList() {}

		public override object ReportParameter
		{
			// A null parameter becomes an empty id, which sends ProcessReport to the property
			// chooser.
			set { m_TenancyId = value == null ? "" : value.ToString(); }
		}

		public override DataSet ProcessReport()
		{
			PTMDBAccess dbAccess = new PTMDBAccess();
			string propertyId = "";
			if (m_TenancyId.Length != 0)
			{
				DataTable tenancy = dbAccess.TableDataLoad("TenantHistory", new PTMDBParameterSimple("TenantHistoryId", m_TenancyId), false);
				if (tenancy.Rows.Count == 0)
					return null;
				// Only the first matching tenancy row is read.
				propertyId = tenancy.Rows[0]["PropertyId"].ToString();
			}
			else
			{
				propertyId = SelectProperty(dbAccess);
				if (propertyId.Length == 0)
					return null;
			}

			DataTable property = dbAccess.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PropertyId", propertyId), false);
			if (property.Rows.Count == 0)
				return null;
			// Sets the table name the layout binds to, whatever name TableDataLoad gave it.
			property.TableName = "PropertyDetail";

			// The left join keeps rooms that have no room type; their Description is null.
			DataTable rooms = dbAccess.TableDataLoadFreeSQL(@"
	select
		Room.*,
		RoomType.Description
	from
		Room left join RoomType on Room.RoomTypeId = RoomType.RoomTypeId
	where
		Room.PropertyId = @PARAM_1
	order by
		Room.RoomName
	", "Room", new ArrayList(new string[] {propertyId}));
			// the layout names the room type's column after its table
			rooms.Columns["Description"].ColumnName = "RoomType.Description";

			DataSet result = new DataSet();
			result.Tables.Add(property);
			result.Tables.Add(rooms);
			return result;
		}

		private string SelectProperty(PTMDBAccess dbAccess)
		{
			// Lists only the properties of the session's current portfolio. The portfolio id is
			// passed as text to @PARAM_1.
			DataTable properties = dbAccess.TableDataLoadFreeSQL(@"
	select
		*
	from
		PropertyDetail
	where
		PropertyDetail.PortfolioId = @PARAM_1
	order by
		PropertyDetail.PropertyName
	", "PropertyDetail", new ArrayList(new string[] {Convert.ToString(PTMCSession.SessionInstance.Portfolio.PortfolioID)}));
			// With no properties the result is empty, so the report is null. With exactly one, it
			// is used without showing a dialog. Only two or more properties open the selector.
			if (properties.Rows.Count == 0)
				return "";
			if (properties.Rows.Count == 1)
				return properties.Rows[0]["PropertyId"].ToString();

			FormBaseSelector selector = new FormDialogSelectorCommon();
			selector.EntitySelectorGridName = "PropertyDetail";
			selector.EntitySelectorPKColumnName = "PropertyId";
			selector.EntitySelectorTitleTag = "1189";
			selector.EntitySelectorCommentTag = "1190";
			selector.EntitySelectorGridSource = properties;
			string propertyId = "";
			// Any result other than Cancel takes the selected key. The selector is disposed either
			// way, before the id is returned.
			if (selector.ShowDialog(PTMCSession.SessionInstance.MainForm) != DialogResult.Cancel)
				propertyId = selector.EntitySelectorSelectedPKValue;
			selector.Dispose();
			return propertyId;
		}
	}
}
