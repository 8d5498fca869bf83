/*
 * Contract for an Azure Mobile Apps client that exposes offline sync tables, pushes local changes
 * and restores data.
 */
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices.Sync;
using Microsoft.WindowsAzure.MobileServices;

namespace Ralsavik.Core
{
	public interface IAzureService
	{
		Task PushAsync();

		IMobileServiceSyncTable<T> GetSyncTable<T>();

		MobileServiceClient Client { get; }

		void RestoreData();

		bool IsRestoring { get; }
	}
}
