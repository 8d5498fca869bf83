// Stand-in for Azure Mobile Apps client 3.x queries (IMobileServiceTableQuery, PullAsync): queries run in memory over the local store's rows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices.Sync;

namespace Microsoft.WindowsAzure.MobileServices
{
	public interface IMobileServiceTableQuery<T>
	{
		IDictionary<string, string> Parameters { get; }

		IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate);

		IMobileServiceTableQuery<T> Skip(int count);

		IMobileServiceTableQuery<T> Take(int count);

		IMobileServiceTableQuery<T> IncludeTotalCount();

		Task<List<T>> ToListAsync();

		Task<IEnumerable<T>> ToEnumerableAsync();
	}

	public interface IQueryResultEnumerable<T> : IEnumerable<T>
	{
		long TotalCount { get; }
	}

	public interface IMobileServiceTable<T>
	{
		IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate);
	}

	public static class MobileServiceSyncTableExtensions
	{
		// Pushes the pending operations, asks the backend with the query's parameters and writes the rows into the store.
		public static Task PullAsync<T>(this IMobileServiceSyncTable<T> table, string queryId, IMobileServiceTableQuery<T> query)
		{
			// The queryId and the query's Where, Skip and Take are ignored, and only
			// query.Parameters reach the backend. The real client uses queryId for incremental
			// sync and sends the query's filter to the server.
			return ((MobileServiceSyncTable<T>)table).PullAsync(query.Parameters);
		}
	}

	internal class MobileServiceTableQuery<T> : IMobileServiceTableQuery<T>
	{
		readonly Func<List<T>> _rows;
		List<Func<T, bool>> _filters = new List<Func<T, bool>>();
		int _skip;
		int _take = int.MaxValue;
		bool _totalCount;

		public MobileServiceTableQuery(Func<List<T>> rows)
		{
			_rows = rows;
		}

		public IDictionary<string, string> Parameters { get; } = new Dictionary<string, string>();

		MobileServiceTableQuery<T> With(Action<MobileServiceTableQuery<T>> change)
		{
			var q = (MobileServiceTableQuery<T>)MemberwiseClone();
			q._filters = new List<Func<T, bool>>(_filters);
			change(q);
			return q;
		}

		/// <summary>
		/// Any predicate that compiles runs here in memory, whereas the real client translates the
		/// expression and rejects those it cannot translate.
		/// </summary>
		public IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate) => With(q => q._filters.Add(predicate.Compile()));

		public IMobileServiceTableQuery<T> Skip(int count) => With(q => q._skip = count);

		public IMobileServiceTableQuery<T> Take(int count) => With(q => q._take = count);

		public IMobileServiceTableQuery<T> IncludeTotalCount() => With(q => q._totalCount = true);

		public async Task<IEnumerable<T>> ToEnumerableAsync()
		{
			var rows = _rows().Where(r => _filters.All(f => f(r))).ToList();
			return new QueryResult(rows.Skip(_skip).Take(_take), _totalCount ? rows.Count : -1);
		}

		public async Task<List<T>> ToListAsync() => (await ToEnumerableAsync()).ToList();

		class QueryResult : List<T>, IQueryResultEnumerable<T>
		{
			public QueryResult(IEnumerable<T> rows, long totalCount) : base(rows)
			{
				TotalCount = totalCount;
			}

			public long TotalCount { get; }
		}
	}
}
