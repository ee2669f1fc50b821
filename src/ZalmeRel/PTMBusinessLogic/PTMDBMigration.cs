using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;

using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;
using AlteRix.PTMUtils.PTMUtilsCommon;


namespace ZalmeRel.PTMBusinessLogic
{
	/// <summary>
	/// Copies the data of an older database into the current one, table by table; the current
	/// database keeps its own SysVersion row. Errors are collected per table, not thrown.
	/// </summary>
	public class PTMDBMigration
	{
		private const string	DB_FILE_VB6		= "PPMDB.mdb";

		private string		m_oldDbPath;
		private string		m_newDbPath;
		private ArrayList	m_errors		= new ArrayList();

		public PTMDBMigration(string oldDbPath, string newDbPath)
		{
			m_oldDbPath = oldDbPath;
			m_newDbPath = newDbPath;
		}

		public ArrayList DBMigrateErrors
		{
			get { return m_errors; }
		}

		/// <summary>
		/// The database of the other edition beside the program, offered to the Pro edition when
		/// it holds a property (a new install's holds none); empty otherwise.
		/// </summary>
		public static string DBUpdatePreviousDBPathRegular
		{
			get
			{
				PTMCSession session = PTMCSession.SessionInstance;
				if (session.DataBaseFileName == session.DataBaseFileNameReg) return "";
				string path = session.ApplicationRootFolder + @"\" + session.DataBaseFileNameReg;
				return File.Exists(path) && HasProperty(path) ? path : "";
			}
		}

		private static bool HasProperty(string dbPath)
		{
			try
			{
				using (OleDbConnection conn = new OleDbConnection(String.Format(PTMCSession.DBConnectionString, dbPath)))
				{
					conn.Open();
					return new PTMDBAccess(conn).TableDataRecordCount("PropertyDetail", null) > 0;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// The database of the first (VB6) program, in the program's folder or in a folder beside
		/// it where an earlier installation lives; empty when there is none.
		/// </summary>
		public static string DBUpdatePreviousDBPathVB6
		{
			get
			{
				string root = PTMCSession.SessionInstance.ApplicationRootFolder;
				if (File.Exists(root + @"\" + DB_FILE_VB6)) return root + @"\" + DB_FILE_VB6;
				try
				{
					DirectoryInfo parent = Directory.GetParent(root);
					if (parent == null) return "";
					foreach (DirectoryInfo dir in parent.GetDirectories())
					{
						string path = dir.FullName + @"\" + DB_FILE_VB6;
						if (File.Exists(path)) return path;
					}
				}
				catch
				{
				}
				return "";
			}
		}

		public void DoUpdate()
		{
			m_errors.Clear();
			OleDbConnection oldConn = null;
			OleDbConnection newConn = null;
			try
			{
				oldConn = new OleDbConnection(String.Format(PTMCSession.DBConnectionString, m_oldDbPath));
				oldConn.Open();
				newConn = new OleDbConnection(String.Format(PTMCSession.DBConnectionString, m_newDbPath));
				newConn.Open();
			}
			catch (Exception ex)
			{
				m_errors.Add(ex.Message);
				if (oldConn != null) oldConn.Dispose();
				return;
			}

			PTMDBAccess oldAccess = new PTMDBAccess(oldConn);
			PTMDBAccess newAccess = new PTMDBAccess(newConn);
			foreach (string tableName in MigratedTables())
			{
				MigrateTable(oldAccess, newAccess, tableName);
			}
			oldConn.Close();
			oldConn.Dispose();
			newConn.Close();
			newConn.Dispose();
			PTMCSession.DBVersion = -1;
		}

		/// <summary>
		/// Every table named in PTMDBTables but the system tables and the version row.
		/// </summary>
		private static ArrayList MigratedTables()
		{
			ArrayList tables = new ArrayList();
			foreach (FieldInfo field in typeof(PTMDBTables).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				string name = field.GetValue(null) as string;
				if (name == null || name.StartsWith("MSys") || name == "SysVersion" || tables.Contains(name)) continue;
				tables.Add(name);
			}
			return tables;
		}

		private void MigrateTable(PTMDBAccess oldAccess, PTMDBAccess newAccess, string tableName)
		{
			DataTable oldData;
			DataTable newData;
			// A table that one of the two databases lacks has nothing to carry over.
			try
			{
				oldData = oldAccess.TableDataLoad(tableName, null, false);
				newData = newAccess.TableDataLoad(tableName, new PTMDBParameterSimple("1", "0"), false);
			}
			catch
			{
				return;
			}

			try
			{
				foreach (DataRow oldRow in oldData.Rows)
				{
					DataRow newRow = newData.NewRow();
					foreach (DataColumn column in newData.Columns)
					{
						object value = oldData.Columns.Contains(column.ColumnName) ? oldRow[column.ColumnName] : DBNull.Value;
						if (value == DBNull.Value && column.DataType == typeof(bool)) value = false;
						if (value != DBNull.Value && value.GetType() != column.DataType) value = Convert.ChangeType(value, column.DataType);
						newRow[column] = value;
					}
					newData.Rows.Add(newRow);
				}

				newAccess.TransactionStart();
				newAccess.TableDataDeleteAll(tableName);
				newAccess.TableDataSave(newData, newData.Columns[0].ColumnName, null);
				newAccess.TransactionCommit();
			}
			catch (Exception ex)
			{
				if (newAccess.TransactionIsRunning) newAccess.TransactionRollBack();
				m_errors.Add(tableName + ": " + ex.Message);
			}
		}
	}
}
