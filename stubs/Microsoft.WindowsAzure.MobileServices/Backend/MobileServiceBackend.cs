// Stand-in for the Azure Mobile Apps backend: one SQLite file per application host in MOBILE_SERVICES_DIR, shared by every device on the machine; seeded with the public starter exercises.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;

namespace Microsoft.WindowsAzure.MobileServices.Backend
{
	internal class MobileServiceOperation
	{
		public long Seq { get; set; }
		public string Tbl { get; set; }
		public string Kind { get; set; }
		public string Id { get; set; }
		public string Json { get; set; }
	}

	internal static class MobileServiceBackend
	{
		// Applies pushed operations in order: an upsert stores the row, a delete removes it.
		internal static void Apply(string host, List<MobileServiceOperation> ops)
		{
			Run(host, db =>
			{
				foreach (var op in ops)
				{
					if (op.Json == null)
					{
						db.Execute("DELETE FROM Rows WHERE Tbl = ? AND Id = ?", op.Tbl, op.Id);
						continue;
					}
					var row = JObject.Parse(op.Json);
					db.Execute("INSERT OR REPLACE INTO Rows (Tbl, Id, UserId, AzureToken, Json) VALUES (?, ?, ?, ?, ?)",
						op.Tbl, op.Id, (string)row["UserId"], (string)row["AzureToken"], op.Json);
				}
				return 0;
			});
		}

		// userId: that user's rows (in the User table, the row with that Id; "1" owns the public exercises); AzureToken: the users holding it; none: all rows.
		internal static List<string> Query(string host, string table, IDictionary<string, string> parameters)
		{
			return Run(host, db =>
			{
				if (parameters.TryGetValue("userId", out var userId))
					return db.QueryScalars<string>("SELECT Json FROM Rows WHERE Tbl = ? AND (UserId = ? OR Id = ?)", table, userId, userId);
				if (parameters.TryGetValue("AzureToken", out var token))
					return db.QueryScalars<string>("SELECT Json FROM Rows WHERE Tbl = ? AND AzureToken = ?", table, token);
				return db.QueryScalars<string>("SELECT Json FROM Rows WHERE Tbl = ?", table);
			});
		}

		// One locked transaction a call, so processes sharing the file take turns; MOBILE_SERVICES_OFFLINE=1 makes it unreachable.
		static T Run<T>(string host, Func<SQLiteConnection, T> work)
		{
			if (Environment.GetEnvironmentVariable("MOBILE_SERVICES_OFFLINE") == "1")
				throw new HttpRequestException($"The mobile service at {host} cannot be reached.");
			var dir = Environment.GetEnvironmentVariable("MOBILE_SERVICES_DIR");
			if (string.IsNullOrEmpty(dir))
				dir = Path.Combine(Path.GetTempPath(), "mobile-services");
			Directory.CreateDirectory(dir);
			using (var db = new SQLiteConnection(Path.Combine(dir, host + ".db")) { BusyTimeout = TimeSpan.FromSeconds(30) })
			{
				db.Execute("BEGIN IMMEDIATE");
				try
				{
					if (db.ExecuteScalar<int>("PRAGMA user_version") == 0)
						Seed(db);
					var result = work(db);
					db.Execute("COMMIT");
					return result;
				}
				catch
				{
					db.Execute("ROLLBACK");
					throw;
				}
			}
		}

		// A new store gets its table and the starter exercises shipped next to this assembly.
		static void Seed(SQLiteConnection db)
		{
			db.Execute("CREATE TABLE IF NOT EXISTS Rows (Tbl TEXT, Id TEXT, UserId TEXT, AzureToken TEXT, Json TEXT, PRIMARY KEY (Tbl, Id))");
			var file = Path.Combine(Path.GetDirectoryName(typeof(MobileServiceBackend).Assembly.Location), "starter_exercises.json");
			foreach (JObject exercise in JArray.Parse(File.ReadAllText(file)))
				db.Execute("INSERT OR REPLACE INTO Rows (Tbl, Id, UserId, Json) VALUES ('Exercise', ?, ?, ?)",
					(string)exercise["Id"], (string)exercise["UserId"], exercise.ToString(Formatting.None));
			db.Execute("PRAGMA user_version = 1");
		}
	}
}
