/*
 * Keeps an in-memory snapshot of an Azure Mobile Services offline sync table for one model type,
 * and tracks one selected item. Reload can pull from the server first, then reads all local rows,
 * runs them through the overridable Sort hook, stores them and publishes a change message. All,
 * Get and Current read that snapshot, and setting Current publishes its own message.
 */
using System;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using MvvmCross.Platform;

namespace Ralsavik.Core
{
    public class BaseCollectionService<TModel> : BaseService, IBaseCollectionService<TModel> where TModel : BaseModel
    {
        protected List<TModel> Items;
		TModel _Current;

		protected Microsoft.WindowsAzure.MobileServices.Sync.IMobileServiceSyncTable<TModel> Table { get; }

		public BaseCollectionService() : base()
		{
			Table = AzureService.GetSyncTable<TModel>();
		}

        public virtual async Task Reload(bool pull = false)
        {
            try
            {
				if (pull)
					await Table.PullAsync();

				// A failed pull or read leaves Items unchanged and publishes nothing.
				Items = Sort(await Table.All());
               
				Messenger.Publish<ModelChangedMsg<TModel>>(new ModelChangedMsg<TModel>());
            }
            catch (Exception)
            {
            }
        }

        protected virtual List<TModel> Sort(List<TModel> models)
        {
            return models;
        }

        public List<TModel> All
        {
            // Before the first successful reload, this returns a new empty list, so Get returns
            // null.
            get { return Items ?? new List<TModel>(); }
        }

        public virtual TModel Get(string id)
        {
            return All.FirstOrDefault(item => item.Id == id);
        }

		public TModel Current
		{
			get { return _Current; }
			set
			{
				_Current = value;
				Messenger.Publish<CurrentChangedMsg<TModel>>(new CurrentChangedMsg<TModel>());
			}
		}
    }
}
