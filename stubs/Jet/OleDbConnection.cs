// Stand-in for System.Data.OleDb.OleDbConnection and OleDbTransaction (Jet 4.0 provider): opens
// the connection string's Data Source as a SQLite file through Mono.Data.Sqlite; Jet-only keys are ignored.
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbConnection : IDisposable
	{
		internal SqliteConnection Inner;
		string m_connectionString = "";

		static OleDbConnection()
		{
			JetFunctions.Register();
		}

		public OleDbConnection()
		{
		}

		public OleDbConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public string ConnectionString
		{
			get { return m_connectionString; }
			set { m_connectionString = value ?? ""; }
		}

		public ConnectionState State
		{
			get { return Inner == null ? ConnectionState.Closed : Inner.State; }
		}

		internal string DataSource
		{
			get
			{
				DbConnectionStringBuilder b = new DbConnectionStringBuilder();
				b.ConnectionString = m_connectionString;
				object v;
				if (!b.TryGetValue("Data Source", out v)) throw new InvalidOperationException("The connection string holds no Data Source.");
				string path = v.ToString();
				if (Path.DirectorySeparatorChar == '/') path = path.Replace('\\', '/');
				return path;
			}
		}

		public void Open()
		{
			if (State == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
			string path = DataSource;
			// A missing file gives FileNotFoundException here; the Jet provider throws an
			// OleDbException instead.
			if (!File.Exists(path)) throw new FileNotFoundException("Could not find file '" + path + "'.", path);
			Inner = new SqliteConnection("Data Source=" + path + ";Version=3");
			Inner.Open();
		}

		public OleDbTransaction BeginTransaction()
		{
			// Without an open connection this stub fails with a NullReferenceException;
			// OleDbConnection throws InvalidOperationException.
			return new OleDbTransaction(Inner.BeginTransaction());
		}

		public void Close()
		{
			if (Inner != null)
			{
				Inner.Close();
				Inner.Dispose();
				Inner = null;
			}
		}

		public void Dispose()
		{
			Close();
		}
	}

	public sealed class OleDbTransaction
	{
		internal SqliteTransaction Inner;

		internal OleDbTransaction(SqliteTransaction inner)
		{
			Inner = inner;
		}

		public void Commit()
		{
			Inner.Commit();
		}

		public void Rollback()
		{
			Inner.Rollback();
		}
	}
}
