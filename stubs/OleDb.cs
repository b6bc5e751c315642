// Stand-in for the Jet (Access) OLE DB provider, compiled into the program only off Windows, where Mono's
// System.Data.OleDb cannot run. It has only the members that Form5 calls and hands them on to SQLite
// through Mono.Data.Sqlite: it opens the file named by the connection string's Data Source (the password
// is not used), adds the Access functions YEAR and MONTH of a date, and runs the command text unchanged.
namespace System.Data.OleDb
{
	using System.Data.Common;
	using Mono.Data.Sqlite;

	public class OleDbConnection
	{
		internal SqliteConnection Connection = new SqliteConnection();

		static OleDbConnection()
		{
			SqliteFunction.RegisterFunction(typeof(YearFunction));
			SqliteFunction.RegisterFunction(typeof(MonthFunction));
		}

		public string ConnectionString
		{
			set
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
				builder.ConnectionString = value;
				Connection.ConnectionString = "Data Source=" + builder["Data Source"] + ";FailIfMissing=True";
			}
		}

		public void Open()
		{
			Connection.Open();
		}

		public void Close()
		{
			Connection.Close();
		}
	}

	public class OleDbCommand
	{
		internal SqliteCommand Command;

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			Command = new SqliteCommand(cmdText, connection.Connection);
		}
	}

	public class OleDbDataAdapter
	{
		private SqliteDataAdapter adapter;

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			adapter = new SqliteDataAdapter(selectCommand.Command);
		}

		public int Fill(DataSet dataSet, string srcTable)
		{
			return adapter.Fill(dataSet, srcTable);
		}
	}

	// YEAR and MONTH of a date, as Access has them; a null date gives null.
	[SqliteFunction(Name = "YEAR", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal class YearFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			return args[0] is DBNull ? args[0] : Convert.ToDateTime(args[0]).Year;
		}
	}

	[SqliteFunction(Name = "MONTH", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal class MonthFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			return args[0] is DBNull ? args[0] : Convert.ToDateTime(args[0]).Month;
		}
	}
}
