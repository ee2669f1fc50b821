// Stand-in for System.Data.OleDb.OleDbDataAdapter and OleDbCommandBuilder: Fill reads the
// SQLite rows and gives untyped result columns the types Jet gives them (whole numbers as
// int, fractions as decimal, dates as DateTime); Update saves through Mono.Data.Sqlite's
// command builder on the adapter's table.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbDataAdapter
	{
		internal OleDbCommandBuilder Builder;

		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
		{
			SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
		}

		public OleDbCommand SelectCommand { get; set; }

		static readonly Regex IsoDate = new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d(\.\d+)?$");

		public int Fill(DataTable dataTable)
		{
			List<object[]> rows = new List<object[]>();
			string[] names;
			Type[] types;
			using (SqliteCommand cmd = SelectCommand.Build())
			{
				try
				{
					using (SqliteDataReader r = cmd.ExecuteReader())
					{
						int n = r.FieldCount;
						names = new string[n];
						types = new Type[n];
						bool[] untyped = new bool[n];
						for (int i = 0; i < n; i++)
						{
							names[i] = r.GetName(i);
							untyped[i] = string.IsNullOrEmpty(r.GetDataTypeName(i));
							types[i] = untyped[i] ? null : r.GetFieldType(i);
						}
						QualifyDuplicates(r, names);
						while (r.Read())
						{
							object[] v = new object[n];
							for (int i = 0; i < n; i++) v[i] = r.IsDBNull(i) ? DBNull.Value : r.GetValue(i);
							rows.Add(v);
						}
						for (int i = 0; i < n; i++) if (untyped[i]) types[i] = JetType(rows, i);
					}
				}
				catch (SqliteException e)
				{
					throw OleDbCommand.Fail(e, SelectCommand.CommandText);
				}
			}
			int[] map = new int[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				string name = names[i];
				DataColumn col = dataTable.Columns[name];
				if (col != null && Array.IndexOf(map, dataTable.Columns.IndexOf(col), 0, i) >= 0)
				{
					int k = 1;
					while (dataTable.Columns.Contains(name + k)) k++;
					name = name + k;
					col = null;
				}
				if (col == null) col = dataTable.Columns.Add(name, types[i]);
				map[i] = col.Ordinal;
			}
			dataTable.BeginLoadData();
			foreach (object[] v in rows)
			{
				object[] values = new object[dataTable.Columns.Count];
				for (int i = 0; i < values.Length; i++) values[i] = DBNull.Value;
				for (int i = 0; i < v.Length; i++)
				{
					Type t = dataTable.Columns[map[i]].DataType;
					object x = v[i];
					if (x != DBNull.Value && t != typeof(object) && x.GetType() != t)
						x = t == typeof(DateTime) ? DateTime.Parse(x.ToString(), CultureInfo.InvariantCulture) : Convert.ChangeType(x, t, CultureInfo.InvariantCulture);
					values[map[i]] = x;
				}
				dataTable.LoadDataRow(values, true);
			}
			dataTable.EndLoadData();
			return rows.Count;
		}

		// Jet names a column that the result holds from two tables, or also as an expression's alias,
		// by its table (Table.Column); one named twice from the same table keeps its name the first
		// time, later as ExprNNNN.
		static void QualifyDuplicates(SqliteDataReader r, string[] names)
		{
			Dictionary<string, HashSet<string>> tables = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
			HashSet<string> taken = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (string n in names)
				if (!taken.Add(n) && !tables.ContainsKey(n)) tables[n] = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			if (tables.Count == 0) return;
			DataTable schema = r.GetSchemaTable();
			string[] table = new string[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				if (!tables.ContainsKey(names[i])) continue;
				table[i] = schema.Rows[i]["BaseTableName"] as string;
				// an aliased expression keeps its alias: the table's column is the one qualified
				tables[names[i]].Add(string.IsNullOrEmpty(table[i]) ? "" : table[i]);
			}
			HashSet<string> named = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; i < names.Length; i++)
			{
				if (string.IsNullOrEmpty(table[i])) continue;
				string column = schema.Rows[i]["BaseColumnName"] as string;
				if (!named.Add(table[i] + "." + (column ?? names[i]))) names[i] = "Expr" + (1000 + i);
				else if (tables[names[i]].Count > 1) names[i] = table[i] + "." + names[i];
			}
		}

		// The type Jet gives a computed column, judged from the values SQLite returns.
		static Type JetType(List<object[]> rows, int i)
		{
			Type t = null;
			foreach (object[] v in rows)
			{
				object x = v[i];
				if (x == DBNull.Value) continue;
				Type u;
				if (x is long) u = (long)x >= int.MinValue && (long)x <= int.MaxValue ? typeof(int) : typeof(long);
				else if (x is double) u = typeof(decimal);
				else if (x is string && IsoDate.IsMatch((string)x)) u = typeof(DateTime);
				else u = x.GetType();
				if (t == null || t == u) t = u;
				else if ((t == typeof(int) || t == typeof(long) || t == typeof(decimal)) && (u == typeof(int) || u == typeof(long) || u == typeof(decimal)))
					t = t == typeof(decimal) || u == typeof(decimal) ? typeof(decimal) : typeof(long);
				else if (u == typeof(string) || t == typeof(string)) t = typeof(string);
				else return typeof(object);
			}
			return t ?? typeof(object);
		}

		public int Update(DataTable dataTable)
		{
			SqliteCommand select = SelectCommand.Build();
			using (SqliteDataAdapter da = new SqliteDataAdapter(select))
			using (SqliteCommandBuilder bld = Builder == null ? null : new SqliteCommandBuilder(da))
			{
				try
				{
					if (bld != null)
					{
						// Rows are updated and deleted by key alone here, so changes others made
						// in the meantime are overwritten; OleDbCommandBuilder by default compares
						// all searchable original values and reports a concurrency violation.
						bld.ConflictOption = ConflictOption.OverwriteChanges;
						da.InsertCommand = Attach(bld.GetInsertCommand(), select);
						// a table without a key takes new rows only, as with Jet
						try
						{
							da.UpdateCommand = Attach(bld.GetUpdateCommand(), select);
							da.DeleteCommand = Attach(bld.GetDeleteCommand(), select);
						}
						catch (InvalidOperationException)
						{
						}
					}
					return da.Update(dataTable);
				}
				catch (SqliteException e)
				{
					throw OleDbCommand.Fail(e, SelectCommand.CommandText);
				}
			}
		}

		static SqliteCommand Attach(SqliteCommand cmd, SqliteCommand select)
		{
			cmd.Transaction = select.Transaction;
			return cmd;
		}
	}

	public sealed class OleDbCommandBuilder
	{
		public OleDbCommandBuilder(OleDbDataAdapter adapter)
		{
			adapter.Builder = this;
		}
	}
}
