/*
 * Holds an in-memory, per-user list of one model type, mirrored from an offline sync table. Add,
 * Update and Delete write to the local table and then call Reload. Reload reads the signed-in
 * user's rows back, sorts them, restores Current from a saved id, publishes ModelChangedMsg and
 * can start a push. Current's id goes into a state bundle under a key built from the runtime class
 * name; reading the bundle only stores the id, and the next Reload resolves it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace Ralsavik.Core
{
	public class BasePrivateCollectionService<TModel> : BaseService, IBasePrivateCollectionService<TModel>
	where TModel : BasePrivateModel
    {
        /// <summary>
        /// Null until the first successful Reload; All returns an empty list in its place.
        /// </summary>
        protected List<TModel> Items; // not to be used directly, readonly intented


        //DO NOT CALL inside the constructor
        protected Microsoft.WindowsAzure.MobileServices.Sync.IMobileServiceSyncTable<TModel> Table {
			get;
		}

        protected virtual IBaseUserService UserService
        {
            get;
        }

        public BasePrivateCollectionService() : base()
        {
			this.Table = AzureService.GetSyncTable<TModel>();
            this.UserService = MvvmCross.Platform.Mvx.Resolve<IBaseUserService>();
        }


		string _LoadedUserId;
		/// <summary>
		/// Any exception is swallowed, so a failed pull or read returns normally with Items
		/// unchanged and no change message. With pull=true, the user's rows are pulled from the
		/// server before the local read.
		/// </summary>
		public virtual async Task Reload(bool pull = false, bool push = true)
		{
            try
            {
                _LoadedUserId = UserService.UserId;
                if (pull)
                {
                    await Table.PullUserAsync(UserService.UserId);
                }
                Items = Sort(await Table.AllForUser(UserService.UserId));
                if (!String.IsNullOrEmpty(savedId))
                {
                    // The saved id is cleared only once its row is found, so later reloads keep
                    // retrying it until that row appears.
                    Current = Items.FirstOrDefault(m => m.Id == savedId);
                    if (Current != null)
                        savedId = null;
                }
                OnPostLoad();

                Messenger.Publish(new ModelChangedMsg<TModel>());

                // The push is started but not awaited, and PushAsync swallows its own errors.
                if (push)
                    AzureService.PushAsync().Forget(); //don't wait for it

            }
            catch (Exception) //any exception and we go on in offline mode
            {
                
            }

		}

        protected virtual List<TModel> Sort(List<TModel> models)
        {
            return models;
        }

        public List<TModel> All
		{
			get { return Items ?? new List<TModel>(); }
		}

        public virtual TModel Get(string id)
        {
            return  All.FirstOrDefault(item => item.Id == id);

        }

		public virtual async Task Add(TModel item,bool push = true)
		{
            // An item that already has an Id counts as stored: it returns without inserting or
            // reloading.
            if (!String.IsNullOrEmpty(item.Id))
                return;
            await Table.InsertForUserAsync(item, UserService.UserId);
			await Reload(false, push);

		}

		public virtual async Task Update(TModel item,bool push = true)
		{
			await Table.UpdateAsync(item);
			await Reload(false, push);
		}

		public virtual async Task Delete(TModel item,bool push = true)
		{
            //if we have pending operations, push/pull again otherwise we can't delete as the item is still in the db
            while(AzureService.Client.SyncContext.PendingOperations>0) //force push
            {
                // Snapshot checked after the push. For example, 3 pending before and 2 after loops
                // again, while 3 and 3 stops, so a failing push cannot loop forever.
                var pending = AzureService.Client.SyncContext.PendingOperations;
                await AzureService.PushAsync();
                // A failed push leaves the queue as it was: the delete then waits in the queue too.
                if (AzureService.Client.SyncContext.PendingOperations >= pending)
                    break;
            }

            await OnPreDelete(item); //include deletion of all childs (an epic)

			await Table.DeleteAsync(item);
            await Reload(false, push);
		}

		/// <summary>
		/// All new items are inserted before a single Reload, so subscribers get one change message
		/// for the batch; a null sequence still reloads.
		/// </summary>
		public virtual async Task Add(IEnumerable<TModel> items,bool push = true)
		{
            if (items != null)
	            foreach (var item in items)
	            {
                    //it comes from network
	                if (!String.IsNullOrEmpty(item.Id))
	                    continue;
	                await Table.InsertForUserAsync(item, UserService.UserId);
	            }


			await Reload(false, push);
		}

		
		public virtual async Task Update(IEnumerable<TModel> items, bool push = true)
		{
			if (items != null)
			{
				foreach (var item in items)
				{
					await Table.UpdateAsync(item);
				}
				await Reload(false, push);
			}
		
		}
		/// <summary>
		/// Unlike the single Delete, no pending push is forced first; each item's OnPreDelete runs
		/// just before its own delete.
		/// </summary>
		public virtual async Task Delete(IEnumerable<TModel> items, bool push = true)
		{
			if (items != null)
			{
				foreach (var item in items)
				{
                    
                    await OnPreDelete(item);
                    await Table.DeleteAsync(item);
				}
				await Reload(false, push);
			}
		}

		
		public virtual Task OnPreDelete(TModel item)
		{
			return Task.FromResult(true);
		}



		public virtual void OnPostLoad()
		{ 
        }

        /// <summary>
        /// Key example: a subclass named NoteService writes NoteServiceCurrentId, giving each
        /// service type its own slot in the bundle.
        /// </summary>
        public void SaveStateToBundle(IMvxBundle bundle)
        {
            if (Current == null)
                return;
            bundle.Data[this.GetType().Name + "CurrentId"] = Current.Id;
        }


        string savedId;


        /// <summary>
        /// Only the id is stored here; Current is resolved on the next Reload.
        /// </summary>
        public void ReloadFromBundle(IMvxBundle state)
        {
            if (!state.Data.ContainsKey(this.GetType().Name + "CurrentId"))
                return;
            savedId = state.Data[this.GetType().Name + "CurrentId"];
        }

        public virtual TModel Current { get; set; }
    }
}
