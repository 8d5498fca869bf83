/*
 * Extension helpers over the Azure Mobile Services client. They cover paged loading of a whole
 * remote query and first-or-default lookups. They also pull sync tables into the local store under
 * a query id built from the type name, and filter and insert BasePrivateModel rows per user. The
 * per-user helpers read and write UserId, so a row inserted with InsertForUserAsync is one that
 * AllForUser later finds.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices;
using Microsoft.WindowsAzure.MobileServices.Sync;
using System.Linq.Expressions;
using MvvmCross.Platform;

namespace Ralsavik.Core
{
	public static class AzureExtensions
	{
		/// <summary>
		/// Asks once with the total count included, then pages with Skip/Take until that many rows
		/// are held; the first response is used only for its count. For example, 2500 rows with
		/// bufferSize 1000 give pages at skip 0, 1000 and 2000. A count of zero or less returns an
		/// empty list without paging.
		/// </summary>
		public static async Task<List<T>> LoadAllAsync<T>(this IMobileServiceTableQuery<T> query, int bufferSize = 1000)
		{
			var countedQuery = query.IncludeTotalCount();
			var result = await countedQuery.ToEnumerableAsync();
			var totalCount = ((IQueryResultEnumerable<T>)result).TotalCount;

			var rows = new List<T>();
			if (totalCount > 0)
			{
				do
				{
					var items = await countedQuery.Skip(rows.Count).Take(bufferSize).ToListAsync();
					rows.AddRange(items);
					// Rows removed since the count was read leave a page empty: nothing more to page.
					if (items.Count == 0)
						break;
				}
				while(rows.Count < totalCount);
			}

			return rows;
		}

		/// <summary>
		/// Reads the whole query result and returns its first element, or default(T) when the
		/// result is empty.
		/// </summary>
		public static async Task<T> FirstOrDefault<T>(this IMobileServiceTableQuery<T> query)
		{
			return (await query.ToEnumerableAsync()).FirstOrDefault();
		}

        public static async Task<T> FirstOrDefault<T>(this IMobileServiceSyncTable<T> table, Expression<Func<T,bool>> predicate)
        {
            return await table.Where(predicate).FirstOrDefault();
        }

        public static async Task<T> FirstOrDefault<T>(this IMobileServiceTable<T> table, Expression<Func<T, bool>> predicate)
        {
            return await table.Where(predicate).FirstOrDefault();
        }

        public async static Task PullUserAsync<T>(this IMobileServiceSyncTable<T> table, string userId)
        {

            var query = table.CreateQuery();

            // The userId is sent to the server as an extra query-string parameter on the pull.
            query.Parameters.Add("userId", userId);

            // The pull's query id is the type name plus userId, cut to its last 50 characters:
            // "Note" with a 60-character id gives 64 characters, of which the first 14 are
            // dropped.
            var name = typeof(T).Name + userId;
            if (name.Length > 50)
            {
                name = name.Substring(name.Length - 50, 50);
            }
            await table.PullAsync(name, query);
        }

		public async static Task<List<T>> AllForUser<T>(this IMobileServiceSyncTable<T> table, string userId) where T : BasePrivateModel
		{
			return await table.Where(e => e.UserId == userId).ToListAsync();
		}

		public async static Task PullAsync<T>(this IMobileServiceSyncTable<T> table)
        {
            // The whole-table pull uses the bare type name as its query id, trimmed the same way,
            // so it keeps separate state from the per-user pulls.
            var name = typeof(T).Name;
            if (name.Length > 50)
            {
                name = name.Substring(name.Length - 50, 50);
            }
            await table.PullAsync(name, table.CreateQuery());
        }

		public async static Task<List<T>> All<T>(this IMobileServiceSyncTable<T> table) where T : BaseModel
		{
			return await table.ToListAsync();
		}

		public async static Task InsertForUserAsync<T>(this IMobileServiceSyncTable<T> table, T instance, string userId) where T : BasePrivateModel
		{
			// UserId is set before the insert so the stored row already carries it.
			instance.UserId = userId;
			await table.InsertAsync(instance);
		}

	}
}
