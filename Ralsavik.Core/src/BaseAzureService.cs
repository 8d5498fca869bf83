using System;
using Microsoft.WindowsAzure.MobileServices;
using Microsoft.WindowsAzure.MobileServices.Sync;
using Microsoft.WindowsAzure.MobileServices.SQLiteStore;
using System.Threading.Tasks;
using System.Net.Http;
using MvvmCross.Platform;

using SQLitePCL;

namespace Ralsavik.Core
{
  
	/// <summary>
	/// Common base of the Azure service, shared by all platforms.
	/// </summary>
	public abstract class BaseAzureService: IAzureService
    {


		protected BaseAzureService()
		{
            // SQLite provider must be initialized before any local store is opened.
            Batteries.Init();
            // Turns the bare file name into a platform path before the client or store uses it.
            DatabasePath = Mvx.Resolve<IAzureSpecificService>().CreateFile(DatabasePath);

            Client = new MobileServiceClient(ApplicationURL);
        }


        protected string DatabasePath { get; set; } = "localstore.db";


        protected abstract string ApplicationURL { get; }

        /// <summary>
        /// Azure Mobile Service client instance
        /// </summary>
        public MobileServiceClient Client  { get; }

        /// <summary>
        /// Get a Azure Mobile Service sync table (table with offline capabilities)
        /// </summary>
        /// <typeparam name="T">Class type representing the SYNC table in the Azure Mobile Service</typeparam>
        /// <returns>The service instance</returns>
        public IMobileServiceSyncTable<T> GetSyncTable<T> ()
		{
            return Client.GetSyncTable<T>();
        }

        protected abstract void InitLocalStore(MobileServiceSQLiteStore store);
        protected abstract Task InternalRestoreData();





        public async Task PushAsync()
        {
            try
            {
                // Push failures are swallowed; pending operations remain queued for the next
                // attempt.
                await Client.SyncContext.PushAsync();
            }
            catch(Exception)
            {
            }
        }


		public async void RestoreData()
		{
			try
			{
				IsRestoring = true;
				// Store is created and initialized only once per client; later calls go straight
				// to the restore.
				if (!Client.SyncContext.IsInitialized)
				{
					var store = new MobileServiceSQLiteStore(DatabasePath);
					this.InitLocalStore(store);
					await Client.SyncContext.InitializeAsync(store);
				}
				await this.InternalRestoreData();
				IsRestoring = false;
			}
			catch (Exception)
			{
				IsRestoring = false;
			}
		}

		public bool IsRestoring { get; private set; }

    }
}
