/*
 * Wraps one OleDb connection and at most one running transaction for loading, saving and deleting
 * table rows. Load methods build "select ... from table" text, and PrepareAndRunQuery adds an
 * equality where clause from the column names and values of a PTMDBParameterSimple before filling
 * a new DataTable. Saving goes through a command builder and needs a transaction started with
 * TransactionStart, while reads and free SQL join the transaction only when one is running. Most
 * methods open the connection if it is closed, and only PTMDBCloseDBConnection closes it.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;

using AlteRix.PTMUtils.PTMUtilsCommon;
namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDB
{
	
	public class PTMDBAccess
	{
		#region Declarations
		/// <summary>
		/// Prefix for generated parameter names; PrepareAndRunQuery and TableDataLoadFreeSQL number
		/// them differently.
		/// </summary>
		const string    SQL_PARAM = "@PARAM_";
		
		private OleDbConnection m_connection;
		/// <summary>
		/// Null when no transaction is running; TransactionStart sets it and TransactionCommit or
		/// TransactionRollBack clear it.
		/// </summary>
		private OleDbTransaction m_transaction;

		/// <summary>
		/// The field is set to null afterwards, so any later call on this instance that uses the
		/// connection throws.
		/// </summary>
		public void PTMDBCloseDBConnection()
		{

			m_connection.Close();
			m_connection.Dispose();
			m_connection=null;
		}
		public System.Data.OleDb.OleDbConnection Connection
		{
			get
			{
				return m_connection;
			}
		}
		/// <summary>
		/// Takes the first 8 and the last 8 of the 32 lowercase hex digits of a new GUID, giving a
		/// 16-character key; NewPrimaryKeyInner below works the same way.
		/// </summary>
		public static string NewPrimaryKey
		{
			get
			{
				string tmp = System.Guid.NewGuid().ToString().Replace("-","").ToLower();
				return (tmp.Substring(0,8)+ tmp.Substring(24,8));

			}
		}
		private string  NewPrimaryKeyInner
		{
			get
			{
				string tmp = System.Guid.NewGuid().ToString().Replace("-","").ToLower();
				return (tmp.Substring(0,8)+ tmp.Substring(24,8));

			}
		}
		string m_PrimaryKeyColumnName ="";
		#endregion

		
		public PTMDBAccess()
		{
			
			m_connection = PTMCSession.DBConnection;
			

		}
		public PTMDBAccess( OleDbConnection dbConn)
		{
			
			m_connection = dbConn;
		}

		#region Transaction processing
		/// <summary>
		/// BeginTransaction needs an open connection, and this method does not open it, so a load
		/// call or Connection.Open must come first.
		/// </summary>
		public void TransactionStart()
		{
			if(m_transaction!=null)
			{
				throw new Exception("SYS ERROR: There is already running transaction");
			}
			m_transaction=m_connection.BeginTransaction();
		}
		public bool TransactionIsRunning
		{
			get
			{
				if(m_transaction == null)
				{
					return false;
				}
				return true;
			}
		}
		/// <summary>
		/// This and TransactionRollBack use the field before any check, so calling either with no
		/// running transaction throws a NullReferenceException.
		/// </summary>
		public void TransactionCommit()
		{
			m_transaction.Commit();
			m_transaction = null;
		}
		public void TransactionRollBack()
		{
			m_transaction.Rollback();
			m_transaction = null;
		}
		#endregion

		#region Save Data
		/// <summary>
		/// Writes the added, changed and deleted rows back to the table of the same name inside the
		/// running transaction, and returns the same table object. A null key column name becomes
		/// empty, and a lookup by an empty name fails at the first row that is not deleted.
		/// </summary>
		public DataTable TableDataSave(DataTable dataTable, string columnPKName , Control form)
		{
			if(columnPKName == null)
			{
				columnPKName ="";
			}

			m_PrimaryKeyColumnName = columnPKName;
			// Returns no rows; it only gives the command builder the table schema for deriving
			// insert, update and delete commands.
			string SQL2 = "select * from  "+dataTable.TableName+ " where 1=0";
			
			OleDbConnection conn = m_connection;
			if (conn.State == ConnectionState.Closed) 
			{
				conn.Open();
			}
			OleDbDataAdapter da2 = new OleDbDataAdapter( SQL2, conn );
			OleDbCommandBuilder bld = new OleDbCommandBuilder(da2);
			//---- Create a new temp DataSet is needed
			if(dataTable.DataSet == null)
			{
				// BindingContext needs a data source plus a member name, so a table outside any
				// DataSet is first put into a new one.
				DataSet ds = new DataSet();
				ds.Tables.Add(dataTable);
			}
			if(form!=null)
			{
				BindingManagerBase bm = form.BindingContext[dataTable.DataSet,dataTable.TableName];
				// Pushes any edit still pending in bound controls into the row so that Update sees
				// it.
				bm.EndCurrentEdit();
			}

			if(m_transaction==null)
			{
				throw (new Exception("TODO: ALVORIA: No running transaction. U must specify new transaction"));
			}
			// The builder creates its commands from this select command, so setting the
			// transaction here puts the update inside it.
			da2.SelectCommand.Transaction = m_transaction;

			


			foreach (DataRow drow in dataTable.Rows)
			{
				
				if(drow.RowState!=DataRowState.Deleted)
				{
					// Deleted rows are skipped because reading their values throws; a row with a
					// null or empty key gets a new 16-character key before the update.
					if(drow[m_PrimaryKeyColumnName].ToString().Length==0)
					{
						drow[m_PrimaryKeyColumnName]=NewPrimaryKeyInner;
					}

				}
			}
			
			da2.Update(dataTable);

		


			return dataTable;


		}
		#endregion

		#region LOAD DATA
		public int TableDataRecordCount(String tableName , PTMDBParameterSimple queryParams)
		{
			string strSql = "select count(*) from "+tableName;
			DataTable dataTable = PrepareAndRunQuery(strSql,tableName, queryParams);
			// The unboxing cast works only when the provider returns count(*) as a 32-bit integer.
			return (int) dataTable.Rows[0][0];
			

		}
		/// <summary>
		/// Returns DBNull when the query gives no row or the maximum itself is null, for example
		/// when no row matches the filter.
		/// </summary>
		public object TableLoadMaxValue(String tableName , string columnName , PTMDBParameterSimple queryParams)
		{
			object objReturn = DBNull.Value;
			//load
			string strSql = "select MAX("+columnName+") from "+tableName;
			DataTable dataTable = PrepareAndRunQuery(strSql,tableName, queryParams);
			
			if(dataTable.Rows.Count == 0)
			{
				return objReturn;
			}
			if(dataTable.Rows[0][0]!=DBNull.Value)
			{
				objReturn = dataTable.Rows[0][0];
			}
			return objReturn;
			

		}
		private DataTable PrepareAndRunQuery(string strSQL, string tableName, PTMDBParameterSimple queryParams)
		{
			bool bHaveWhere = false;
			ArrayList arrParamNames = new ArrayList();

			if(queryParams != null)
			{
				//Make the Where clause

				string strWhereClause = "";
				ArrayList arrColumnNames = queryParams.GetColumnNames();
				for(int i =0;i<arrColumnNames.Count;i++)
				{
					string strParameterName = SQL_PARAM+"0000"+i;
					arrParamNames.Add(strParameterName);


					if(i!=0)
					{
						strWhereClause+=" and ";
					}
					strWhereClause+=arrColumnNames[i].ToString()+"="+strParameterName+" ";
				}
				bHaveWhere = !(arrColumnNames.Count==0);

				if(bHaveWhere)
				{
					strSQL+=" where "+strWhereClause;
				}
			}
			DataTable dataTable = new DataTable();
			dataTable.TableName = tableName;

			OleDbConnection conn = m_connection;
			if (conn.State == ConnectionState.Closed) 
			{
				conn.Open();
			}

			
			OleDbDataAdapter da0 = new OleDbDataAdapter( strSQL, conn );
			if(bHaveWhere)
			{
				ArrayList arrColumnValues = queryParams.GetColumnValues();
				for(int i =0;i<arrParamNames.Count;i++)
				{
					OleDbParameter cmdParam = new OleDbParameter();
					cmdParam.ParameterName = arrParamNames[i].ToString();
					cmdParam.Value = arrColumnValues[i];

					da0.SelectCommand.Parameters.Add(cmdParam);


				}
			}
			if(m_transaction!=null)
			{
				da0.SelectCommand.Transaction = m_transaction;
			}
			da0.Fill(dataTable);

			return dataTable;
		}
		
		/// <summary>
		/// With the flag set and nothing loaded, the returned table holds one new row from
		/// AddNewEmptyRow.
		/// </summary>
		public DataTable TableDataLoad(String tableName , PTMDBParameterSimple queryParams = null, bool addEmptyRowIfTableIsEmpty = false)
		{
			//load
			string strSql = "select * from "+tableName;
			DataTable dataTable =  PrepareAndRunQuery(strSql,tableName, queryParams); 
			if(addEmptyRowIfTableIsEmpty && dataTable.Rows.Count==0)
			{
				dataTable = AddNewEmptyRow(dataTable);
			}
			return dataTable;
			

		}

		public DataTable TableDataLoadEmpty(String tableName)
		{
			// The empty-row flag is set here, so the table already has a row whenever the filter
			// matches nothing.
			DataTable dataTable = TableDataLoad(tableName , new PTMDBParameterSimple("1","0") , true );
			if(dataTable.Rows.Count==0)
			{
				dataTable = AddNewEmptyRow(dataTable);
			}
			return dataTable;
			

		}
		#endregion

		#region Free SQL
		public void PTMDBExecuteFreeSQL(String strSQL)
		{
			OleDbConnection conn = m_connection;
			if (conn.State == ConnectionState.Closed) 
			{
				conn.Open();
			}

			OleDbCommand cmd = new OleDbCommand(strSQL, conn,m_transaction);
			if (m_transaction != null)
			{
				cmd.Transaction = m_transaction;
			}

			cmd.ExecuteNonQuery();
			cmd.Dispose();
			cmd = null;


		}
		public void TableDataDeleteAll(String tableName)
		{
			string strSQL = "delete * from "+tableName;

			OleDbConnection conn = m_connection;
			if (conn.State == ConnectionState.Closed) 
			{
				conn.Open();
			}

			OleDbCommand cmd = new OleDbCommand(strSQL, conn);
			if(m_transaction != null)
			{
				cmd.Transaction = m_transaction;
			}
			cmd.ExecuteNonQuery();
			cmd.Dispose();
			cmd = null;


		}
		/// <summary>
		/// Loads the rows that match the filter, marks each one deleted and writes them through
		/// TableDataSave, so a transaction must be running; when nothing matches, nothing is saved.
		/// </summary>
		public void TableDataDelete(String tableName , string columnPK , PTMDBParameterSimple queryParams , System.Windows.Forms.Control sender)
		{
			string strSql = "select * from "+tableName;
			DataTable dataTable = PrepareAndRunQuery(strSql,tableName, queryParams);

			if(dataTable.Rows.Count==0)
			{
				return;
			}
			for(int i=0;i<dataTable.Rows.Count;i++)
			{
				dataTable.Rows[i].Delete();
			}
			TableDataSave(dataTable,columnPK,sender);

		}
		/// <summary>
		/// Adds the row first, then sets non-nullable DateTime columns to the current time and
		/// every Boolean column to false; other columns keep their defaults.
		/// </summary>
		private DataTable AddNewEmptyRow(DataTable dTable)
		{
			DataRow newRow = dTable.NewRow();
			dTable.Rows.Add(newRow);
			for(int i=0;i<dTable.Columns.Count;i++)
			{
				string strType = dTable.Columns[i].DataType.ToString();
				switch(strType)
				{

					case ("System.DateTime"):
					{
						if(dTable.Columns[i].AllowDBNull==false)
						{
							newRow[i]= DateTime.Now;
						}
						break;

					}
					case("System.Boolean"):
					{
						newRow[i] = false;
						break;

					}

				}
			}
			
			return dTable;
		}
		public DataTable TableDataLoadFreeSQL(String strSQL, String tableName , ArrayList arrParams)
		{

			

			DataTable dataTable = new DataTable();
			dataTable.TableName = tableName;

			OleDbConnection conn = m_connection;
			if (conn.State == ConnectionState.Closed) 
			{
				conn.Open();
			}

			
			OleDbDataAdapter da0 = new OleDbDataAdapter( strSQL, conn );
			if(arrParams!=null)
			{
				for(int i =0;i<arrParams.Count;i++)
				{
					OleDbParameter cmdParam = new OleDbParameter();
					// Names start from 1 here, so three values become @PARAM_1 to @PARAM_3, bound
					// by position in list order; DateTime values are typed as OleDbType.Date.
					cmdParam.ParameterName = SQL_PARAM+(i+1);
					cmdParam.Value = arrParams[i];
					if(arrParams[i] is DateTime)
					{
						cmdParam.OleDbType = OleDbType.Date;
					}
					da0.SelectCommand.Parameters.Add(cmdParam);

					
				}
			}
			try
			{
				if(m_transaction!=null)
				{
					da0.SelectCommand.Transaction = m_transaction;
				}
				da0.Fill(dataTable);
			}
			catch(Exception ex)
			{
				// A failed fill is shown in a message box rather than thrown, and the caller gets
				// the table as it stands, possibly empty.
				MessageBox.Show(ex.Message,"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return dataTable;
		}

		#endregion



		
	




	}//end class
}
