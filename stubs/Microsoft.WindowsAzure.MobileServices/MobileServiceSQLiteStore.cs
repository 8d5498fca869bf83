// Stand-in for Azure Mobile Apps client 3.x SQLiteStore (MobileServiceSQLiteStore): a real SQLite file, one table per model with rows as JSON, and the operation queue.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.WindowsAzure.MobileServices.Backend;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using SQLite;

namespace Microsoft.WindowsAzure.MobileServices.SQLiteStore
{
	public class MobileServiceSQLiteStore
	{
		// Rows hold the public read/write properties that are neither [JsonIgnore] nor [IgnoreProperty].
		internal static readonly JsonSerializerSettings Json = new JsonSerializerSettings { ContractResolver = new StoreContractResolver() };

		readonly string _path;
		readonly List<string> _tables = new List<string>();
		SQLiteConnection _db;

		public MobileServiceSQLiteStore(string fileName)
		{
			_path = fileName;
		}

		public void DefineTable<T>()
		{
			_tables.Add(typeof(T).Name);
		}

		internal void Open()
		{
			_db = new SQLiteConnection(_path) { BusyTimeout = TimeSpan.FromSeconds(30) };
			foreach (var table in _tables)
				_db.Execute($"CREATE TABLE IF NOT EXISTS \"{table}\" (Id TEXT PRIMARY KEY, Json TEXT)");
			_db.Execute("CREATE TABLE IF NOT EXISTS __operations (Seq INTEGER PRIMARY KEY AUTOINCREMENT, Tbl TEXT, Kind TEXT, Id TEXT)");
		}

		internal List<string> Read(string table)
		{
			lock (this)
				return _db.QueryScalars<string>($"SELECT Json FROM \"{table}\"");
		}

		internal long PendingCount()
		{
			lock (this)
				return _db.ExecuteScalar<long>("SELECT COUNT(*) FROM __operations");
		}

		// Writes the row (json null deletes it) and queues the operation, one per row: an insert then a delete cancel out.
		internal void Change(string table, string id, string kind, string json)
		{
			lock (this)
			{
				if (kind == "insert" && _db.ExecuteScalar<int>($"SELECT COUNT(*) FROM \"{table}\" WHERE Id = ?", id) > 0)
					throw new InvalidOperationException($"An item with id '{id}' already exists in table '{table}'.");
				if (json == null)
					_db.Execute($"DELETE FROM \"{table}\" WHERE Id = ?", id);
				else
					_db.Execute($"INSERT OR REPLACE INTO \"{table}\" (Id, Json) VALUES (?, ?)", id, json);
				var queued = _db.ExecuteScalar<string>("SELECT Kind FROM __operations WHERE Tbl = ? AND Id = ?", table, id);
				if (queued == null)
					_db.Execute("INSERT INTO __operations (Tbl, Kind, Id) VALUES (?, ?, ?)", table, kind, id);
				else if (kind == "delete" && queued == "insert")
					_db.Execute("DELETE FROM __operations WHERE Tbl = ? AND Id = ?", table, id);
				else if (kind == "delete" || queued == "delete")
					_db.Execute("UPDATE __operations SET Kind = ? WHERE Tbl = ? AND Id = ?", kind == "delete" ? "delete" : "update", table, id);
			}
		}

		// The queue in order, each upsert with the row as it is now (a delete has no row).
		internal List<MobileServiceOperation> PendingOperations()
		{
			lock (this)
			{
				var ops = _db.Query<MobileServiceOperation>("SELECT Seq, Tbl, Kind, Id FROM __operations ORDER BY Seq");
				foreach (var op in ops.Where(o => o.Kind != "delete"))
					op.Json = _db.ExecuteScalar<string>($"SELECT Json FROM \"{op.Tbl}\" WHERE Id = ?", op.Id);
				return ops;
			}
		}

		internal void RemoveOperations(long lastSeq)
		{
			lock (this)
				_db.Execute("DELETE FROM __operations WHERE Seq <= ?", lastSeq);
		}

		internal void Upsert(string table, List<string> rows)
		{
			lock (this)
				_db.RunInTransaction(() =>
				{
					foreach (var json in rows)
						_db.Execute($"INSERT OR REPLACE INTO \"{table}\" (Id, Json) VALUES (?, ?)", (string)JObject.Parse(json)["Id"], json);
				});
		}

		class StoreContractResolver : DefaultContractResolver
		{
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				return base.CreateProperties(type, memberSerialization)
					.Where(p => p.Readable && p.Writable && !p.Ignored
						&& !p.AttributeProvider.GetAttributes(true).Any(a => a.GetType().Name == "IgnorePropertyAttribute"))
					.ToList();
			}
		}
	}
}
