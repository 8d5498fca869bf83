// Stand-in for Azure Mobile Apps client 3.x offline sync (IMobileServiceSyncContext, IMobileServiceSyncTable): local changes queue up and go to the backend replacement on push.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices.Backend;
using Microsoft.WindowsAzure.MobileServices.SQLiteStore;
using Newtonsoft.Json;

namespace Microsoft.WindowsAzure.MobileServices.Sync
{
	public interface IMobileServiceSyncContext
	{
		bool IsInitialized { get; }

		long PendingOperations { get; }

		Task InitializeAsync(MobileServiceSQLiteStore store);

		Task PushAsync();
	}

	public interface IMobileServiceSyncTable<T>
	{
		IMobileServiceTableQuery<T> CreateQuery();

		IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate);

		Task<List<T>> ToListAsync();

		Task InsertAsync(T instance);

		Task UpdateAsync(T instance);

		Task DeleteAsync(T instance);
	}

	internal class MobileServiceSyncContext : IMobileServiceSyncContext
	{
		readonly string _host;
		MobileServiceSQLiteStore _store;

		public MobileServiceSyncContext(string host)
		{
			_host = host;
		}

		public bool IsInitialized => _store != null;

		public long PendingOperations => _store?.PendingCount() ?? 0;

		internal MobileServiceSQLiteStore Store => _store ?? throw new InvalidOperationException("The sync context is not initialized.");

		public async Task InitializeAsync(MobileServiceSQLiteStore store)
		{
			store.Open();
			_store = store;
		}

		/// <summary>
		/// Unlike the real client, which pushes over the network asynchronously, this push runs
		/// synchronously on the calling thread, so the returned task is already complete.
		/// </summary>
		public async Task PushAsync()
		{
			Push();
		}

		// The queue leaves the store only once the backend has applied it.
		void Push()
		{
			lock (Store)
			{
				var ops = Store.PendingOperations();
				if (ops.Count == 0)
					return;
				try
				{
					MobileServiceBackend.Apply(_host, ops);
				}
				catch (Exception e)
				{
					throw new MobileServicePushFailedException(e);
				}
				Store.RemoveOperations(ops.Max(o => o.Seq));
			}
		}

		// As the real client does, a pull pushes first, so the pulled rows never overwrite local changes.
		internal void Pull(string table, IDictionary<string, string> parameters)
		{
			lock (Store)
			{
				Push();
				Store.Upsert(table, MobileServiceBackend.Query(_host, table, parameters));
			}
		}
	}

	internal class MobileServiceSyncTable<T> : IMobileServiceSyncTable<T>
	{
		static readonly PropertyInfo IdProperty = typeof(T).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
		static readonly string Name = typeof(T).Name;
		readonly MobileServiceSyncContext _context;

		public MobileServiceSyncTable(MobileServiceSyncContext context)
		{
			_context = context;
		}

		List<T> Rows() => _context.Store.Read(Name).Select(j => JsonConvert.DeserializeObject<T>(j, MobileServiceSQLiteStore.Json)).ToList();

		public IMobileServiceTableQuery<T> CreateQuery() => new MobileServiceTableQuery<T>(Rows);

		public IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate) => CreateQuery().Where(predicate);

		public Task<List<T>> ToListAsync() => CreateQuery().ToListAsync();

		public async Task InsertAsync(T instance)
		{
			if (string.IsNullOrEmpty((string)IdProperty.GetValue(instance)))
				IdProperty.SetValue(instance, Guid.NewGuid().ToString());
			Change(instance, "insert");
		}

		public async Task UpdateAsync(T instance) => Change(instance, "update");

		public async Task DeleteAsync(T instance) => Change(instance, "delete");

		void Change(T instance, string kind)
		{
			var json = kind == "delete" ? null : JsonConvert.SerializeObject(instance, MobileServiceSQLiteStore.Json);
			_context.Store.Change(Name, (string)IdProperty.GetValue(instance), kind, json);
		}

		internal async Task PullAsync(IDictionary<string, string> parameters) => _context.Pull(Name, parameters);
	}
}
