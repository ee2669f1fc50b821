// Stand-in for the Jet expression service: the VBA functions that the code's Jet SQL calls
// (DateDiff, DateAdd, DateSerial, Year, CDate, Format), registered with Mono.Data.Sqlite.
using System.Globalization;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal static class JetFunctions
	{
		static bool s_registered;

		internal static void Register()
		{
			if (s_registered) return;
			s_registered = true;
			SqliteFunction.RegisterFunction(typeof(JetDateDiff));
			SqliteFunction.RegisterFunction(typeof(JetDateAdd));
			SqliteFunction.RegisterFunction(typeof(JetDateSerial));
			SqliteFunction.RegisterFunction(typeof(JetYear));
			SqliteFunction.RegisterFunction(typeof(JetCDate));
			SqliteFunction.RegisterFunction(typeof(JetFormat));
		}

		internal static bool IsNull(object o)
		{
			return o == null || o is DBNull;
		}

		internal static DateTime ToDate(object o)
		{
			if (o is DateTime) return (DateTime)o;
			if (o is long || o is double) return DateTime.FromOADate(Convert.ToDouble(o));
			string s = o.ToString();
			DateTime d;
			double n;
			if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
			if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out n)) return DateTime.FromOADate(n);
			return DateTime.Parse(s, CultureInfo.CurrentCulture);
		}

		static int Quarter(DateTime d)
		{
			return (d.Month - 1) / 3;
		}

		internal static long DateDiff(string interval, DateTime d1, DateTime d2)
		{
			switch (interval.ToLowerInvariant())
			{
				case "yyyy": return d2.Year - d1.Year;
				case "q": return (d2.Year - d1.Year) * 4 + Quarter(d2) - Quarter(d1);
				case "m": return (d2.Year - d1.Year) * 12 + d2.Month - d1.Month;
				case "d":
				case "y": return (long)(d2.Date - d1.Date).TotalDays;
				case "w": return (long)(d2.Date - d1.Date).TotalDays / 7;
				case "ww": return ((long)(d2.Date.AddDays(-(int)d2.DayOfWeek) - d1.Date.AddDays(-(int)d1.DayOfWeek)).TotalDays) / 7;
				case "h": return (long)(Trunc(d2, TimeSpan.TicksPerHour) - Trunc(d1, TimeSpan.TicksPerHour)).TotalHours;
				case "n": return (long)(Trunc(d2, TimeSpan.TicksPerMinute) - Trunc(d1, TimeSpan.TicksPerMinute)).TotalMinutes;
				case "s": return (long)(Trunc(d2, TimeSpan.TicksPerSecond) - Trunc(d1, TimeSpan.TicksPerSecond)).TotalSeconds;
			}
			throw new ArgumentException("Invalid procedure call: DateDiff interval '" + interval + "'");
		}

		static DateTime Trunc(DateTime d, long ticks)
		{
			return new DateTime(d.Ticks - d.Ticks % ticks);
		}

		/// <summary>
		/// The number is truncated toward zero here, whereas VBA's DateAdd rounds a non-whole
		/// number to the nearest whole one. For example, adding 1.7 months adds one month in this
		/// stub and two in VBA.
		/// </summary>
		internal static DateTime DateAdd(string interval, double number, DateTime d)
		{
			int n = (int)Math.Truncate(number);
			switch (interval.ToLowerInvariant())
			{
				case "yyyy": return d.AddYears(n);
				case "q": return d.AddMonths(3 * n);
				case "m": return d.AddMonths(n);
				case "d":
				case "y":
				case "w": return d.AddDays(n);
				case "ww": return d.AddDays(7 * n);
				case "h": return d.AddHours(n);
				case "n": return d.AddMinutes(n);
				case "s": return d.AddSeconds(n);
			}
			throw new ArgumentException("Invalid procedure call: DateAdd interval '" + interval + "'");
		}

		internal static DateTime DateSerial(int year, int month, int day)
		{
			if (year >= 0 && year < 30) year += 2000;
			else if (year >= 30 && year < 100) year += 1900;
			return new DateTime(year, 1, 1).AddMonths(month - 1).AddDays(day - 1);
		}

		// A VBA Format pattern for dates as a .NET one (m is the month unless it follows h).
		internal static string DotNetDatePattern(string f)
		{
			StringBuilder sb = new StringBuilder();
			bool afterHour = false;
			for (int i = 0; i < f.Length; i++)
			{
				char c = f[i];
				int run = 1;
				while (i + run < f.Length && char.ToLowerInvariant(f[i + run]) == char.ToLowerInvariant(c)) run++;
				char lc = char.ToLowerInvariant(c);
				string part = f.Substring(i, run);
				if (lc == 'm') part = afterHour && run <= 2 ? new string('m', run) : new string('M', run);
				else if (lc == 'n') part = new string('m', run);
				else if (lc == 'h') part = new string('H', run);
				else if (lc == 'y' || lc == 'd' || lc == 's') part = part.ToLowerInvariant();
				else if (!char.IsLetter(c)) part = "'" + part + "'";
				if (lc == 'h') afterHour = true;
				else if (char.IsLetter(c)) afterHour = false;
				sb.Append(part);
				i += run - 1;
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// Registered with exactly three arguments, so the optional first-day-of-week and
	/// first-week-of-year arguments that VBA's DateDiff accepts cannot be given. As a result, ww
	/// always counts weeks from Sunday.
	/// </summary>
	[SqliteFunction(Name = "DateDiff", Arguments = 3, FuncType = FunctionType.Scalar)]
	internal sealed class JetDateDiff : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (JetFunctions.IsNull(args[1]) || JetFunctions.IsNull(args[2])) return DBNull.Value;
			return JetFunctions.DateDiff(args[0].ToString(), JetFunctions.ToDate(args[1]), JetFunctions.ToDate(args[2]));
		}
	}

	[SqliteFunction(Name = "DateAdd", Arguments = 3, FuncType = FunctionType.Scalar)]
	internal sealed class JetDateAdd : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (JetFunctions.IsNull(args[1]) || JetFunctions.IsNull(args[2])) return DBNull.Value;
			return JetFunctions.DateAdd(args[0].ToString(), Convert.ToDouble(args[1], CultureInfo.InvariantCulture), JetFunctions.ToDate(args[2]));
		}
	}

	[SqliteFunction(Name = "DateSerial", Arguments = 3, FuncType = FunctionType.Scalar)]
	internal sealed class JetDateSerial : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (JetFunctions.IsNull(args[0]) || JetFunctions.IsNull(args[1]) || JetFunctions.IsNull(args[2])) return DBNull.Value;
			return JetFunctions.DateSerial(Convert.ToInt32(args[0], CultureInfo.InvariantCulture), Convert.ToInt32(args[1], CultureInfo.InvariantCulture), Convert.ToInt32(args[2], CultureInfo.InvariantCulture));
		}
	}

	[SqliteFunction(Name = "Year", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal sealed class JetYear : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (JetFunctions.IsNull(args[0])) return DBNull.Value;
			return (long)JetFunctions.ToDate(args[0]).Year;
		}
	}

	[SqliteFunction(Name = "CDate", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal sealed class JetCDate : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (JetFunctions.IsNull(args[0])) return DBNull.Value;
			return JetFunctions.ToDate(args[0]);
		}
	}

	[SqliteFunction(Name = "Format", Arguments = 2, FuncType = FunctionType.Scalar)]
	internal sealed class JetFormat : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (JetFunctions.IsNull(args[0])) return DBNull.Value;
			string f = JetFunctions.IsNull(args[1]) ? "" : args[1].ToString();
			object v = args[0];
			DateTime d;
			if (v is string && !DateTime.TryParse((string)v, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return v;
			if (v is string) v = JetFunctions.ToDate(v);
			// Named formats that VBA's Format accepts, such as "Short Date" or "Long Time", are
			// not recognized here. Their letters go through DotNetDatePattern one run at a time,
			// like any other pattern.
			if (v is DateTime) return ((DateTime)v).ToString(JetFunctions.DotNetDatePattern(f), CultureInfo.CurrentCulture);
			return Convert.ToDouble(v, CultureInfo.InvariantCulture).ToString(f, CultureInfo.CurrentCulture);
		}
	}
}
