// Stand-in for System.Data.OleDb.OleDbCommand, OleDbParameter(Collection) and OleDbType:
// the Jet SQL is turned into SQLite SQL (JetSql) and run through Mono.Data.Sqlite; the
// parameters bind in the order the code adds them, as Jet binds them.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		Date = 7
	}

	public sealed class OleDbParameter
	{
		public string ParameterName { get; set; }
		public object Value { get; set; }
		public OleDbType OleDbType { get; set; }
	}

	public sealed class OleDbParameterCollection
	{
		internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

		public OleDbParameter Add(OleDbParameter value)
		{
			Items.Add(value);
			return value;
		}
	}

	public sealed class OleDbCommand : IDisposable
	{
		readonly OleDbParameterCollection m_parameters = new OleDbParameterCollection();

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			CommandText = cmdText;
			Connection = connection;
		}

		public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction)
			: this(cmdText, connection)
		{
			Transaction = transaction;
		}

		public string CommandText { get; set; }
		public OleDbConnection Connection { get; set; }
		public OleDbTransaction Transaction { get; set; }
		public OleDbParameterCollection Parameters { get { return m_parameters; } }

		// The SQLite command for this Jet command, with its parameters bound by position.
		internal SqliteCommand Build()
		{
			if (Connection == null || Connection.State != ConnectionState.Open)
				throw new InvalidOperationException("ExecuteNonQuery requires an open connection.");
			List<string> names;
			string sql = JetSql.Translate(CommandText, out names);
			SqliteCommand cmd = Connection.Inner.CreateCommand();
			cmd.CommandText = sql;
			if (Transaction != null) cmd.Transaction = Transaction.Inner;
			for (int i = 0; i < names.Count; i++)
			{
				// Missing parameters bind as DBNull here; the Jet provider fails, saying no value
				// was given for a required parameter.
				object v = i < m_parameters.Items.Count ? m_parameters.Items[i].Value : null;
				if (v == null) v = DBNull.Value;
				if (v is decimal) v = Convert.ToDouble(v);
				// OleDbType is ignored: values bind with their own .NET type, where OleDb binds
				// them as the set OleDbType.
				cmd.Parameters.Add(new SqliteParameter(names[i], v));
			}
			return cmd;
		}

		internal static Exception Fail(Exception e, string jetSql)
		{
			return new InvalidOperationException(e.Message + "\nSQL: " + jetSql, e);
		}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand cmd = Build())
			{
				try
				{
					return cmd.ExecuteNonQuery();
				}
				catch (SqliteException e)
				{
					throw Fail(e, CommandText);
				}
			}
		}

		public void Dispose()
		{
		}
	}
}
