/*
 * Base view model that resolves the messenger once and guards Start so it runs only once until
 * Stop. It keeps every subscription token in a list held for the view model's life, since the
 * MvvmCross messenger drops subscriptions whose token is no longer referenced. The Subscribe
 * helpers map a message, a model change or a current-item change to one property, all properties
 * or a callback. Started view models other than menus and the main view model are recorded as
 * current and announced with ViewModelStartedMsg.
 */
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using System;
using System.Threading.Tasks;

namespace Ralsavik.Core
{
	public abstract class BaseViewModel : MvxViewModel
	{
        protected bool IsStarted { get; set; }
		public virtual string Title { get { return null; } }
		private IMvxMessenger _Messenger;

		protected IMvxMessenger Messenger { get { return _Messenger; } }

		/// <summary>
		/// Holds the subscription tokens; without these references the subscriptions could be
		/// collected and stop firing.
		/// </summary>
		private List<MvxSubscriptionToken> Tokens;

        public List<MenuItem> MenuItems;

        protected BaseViewModel()
        {
            IsStarted = false;
			this._Messenger = Mvx.Resolve<IMvxMessenger> ();
            Tokens = new List<MvxSubscriptionToken>();
            MenuItems = new List<MenuItem>();
        }

        protected void AddMenuItem(string title, string image, IMvxCommand command, bool showAsAction = true)
        {
            MenuItems.Add(new MenuItem(title, image, command, showAsAction));
        }

		/// <summary>
		/// Returns at once when already started, so a repeated Start neither re-runs base.Start nor
		/// publishes a second ViewModelStartedMsg; Stop clears the flag to allow the next one.
		/// </summary>
		public override void Start()
		{
			if (IsStarted)
			{
                return;
			}
			base.Start();
            IsStarted = true;

			// Menu and main view models are skipped, so showing them leaves the recorded current
			// view model unchanged.
			if (!(this is IMenuViewModel) && !(this is BaseMainViewModel))
			{
				BaseNavigationViewModel._CurrentViewModel = this.GetType();
				Messenger.Publish(new ViewModelStartedMsg(this.GetType()));
			}
		}

        /// <summary>
        /// Polls every 10 ms until the Azure sync context is initialized and the Azure service is
        /// not restoring; it keeps looping while either condition holds.
        /// </summary>
        protected async Task WaitForSyncContext()
        {
            while (!Mvx.Resolve<IAzureService>().Client.SyncContext.IsInitialized || Mvx.Resolve<IAzureService>().IsRestoring)
            {
                await Task.Delay(10);
            }
        }

        /// <summary>
        /// Same wait as WaitForSyncContext, but it also waits until the user service has finished
        /// restoring.
        /// </summary>
        protected async Task WaitForRestore()
        {
            while (!Mvx.Resolve<IAzureService>().Client.SyncContext.IsInitialized || Mvx.Resolve<IAzureService>().IsRestoring || Mvx.Resolve<IBaseUserService>().IsRestoring)
            {
                await Task.Delay(10);
            }
        }


        /// <summary>
        /// Starts a view model again after Stop; one that is still started is left alone.
        /// </summary>
        public void Resume()
        {
            if (!IsStarted)
            {
                Start();
            }
        }

		public virtual void Stop()
		{
            IsStarted = false;
		}

        /// <summary>
        /// The Raise overloads below handle only All, the single member of this enum, by raising
        /// every property on each message.
        /// </summary>
        public enum Raise
        {
            All
        };

        protected void Subscribe<TMessage>(Action<TMessage> action) where TMessage : MvxMessage
        {
            Tokens.Add(Messenger.Subscribe<TMessage>(action));
        }

        protected void Subscribe<TMessage>(string property) where TMessage : MvxMessage
        {
            // The handler ignores the message's content and raises change for the given property
            // name only.
            Tokens.Add(Messenger.Subscribe<TMessage>((TMessage msg) => { RaisePropertyChanged(property); }));
        }

        protected void Subscribe<TMessage>(Raise property) where TMessage : MvxMessage
        {
            switch (property)
            {

                case Raise.All:
                    Tokens.Add(Messenger.Subscribe<TMessage>((TMessage msg) => { RaiseAllPropertiesChanged(); }));
                    break;
            }

        }

        /// <summary>
        /// The ModelChangedMsg and CurrentChangedMsg subscriptions mirror the message overloads
        /// above, keyed by model type instead of message type.
        /// </summary>
        protected void SubscribeModel<TModel>(string property) where TModel : BaseModel
        {
            Tokens.Add(Messenger.Subscribe<ModelChangedMsg<TModel>>((ModelChangedMsg<TModel> msg) => { RaisePropertyChanged(property); }));
        }

        protected void SubscribeModel<TModel>(Action action) where TModel : BaseModel
        {
            Tokens.Add(Messenger.Subscribe<ModelChangedMsg<TModel>>((ModelChangedMsg<TModel> msg) => { action.Invoke(); }));
        }

        protected void SubscribeModel<TModel>(Raise property = Raise.All) where TModel : BaseModel
        {
            switch (property)
            {
                case Raise.All:
                    Tokens.Add(Messenger.Subscribe<ModelChangedMsg<TModel>>((ModelChangedMsg<TModel> msg) => { RaiseAllPropertiesChanged(); }));
                    break;
            }
        }

        protected void SubscribeCurrent<TModel>(string property) where TModel : BaseModel
        {
            Tokens.Add(Messenger.Subscribe<CurrentChangedMsg<TModel>>((CurrentChangedMsg<TModel> msg) => { RaisePropertyChanged(property); }));
        }

        protected void SubscribeCurrent<TModel>(Action action) where TModel : BaseModel
        {
            Tokens.Add(Messenger.Subscribe<CurrentChangedMsg<TModel>>((CurrentChangedMsg<TModel> msg) => { action.Invoke(); }));
        }

        protected void SubscribeCurrent<TModel>(Raise property = Raise.All) where TModel : BaseModel
        {
            switch (property)
            {
                case Raise.All:
                    Tokens.Add(Messenger.Subscribe<CurrentChangedMsg<TModel>>((CurrentChangedMsg<TModel> msg) => { RaiseAllPropertiesChanged(); }));
                    break;
            }
        }

        /// <summary>
        /// Each call builds a new command that navigates to T when executed.
        /// </summary>
        public MvxCommand ShowViewModelCommand<T>() 
            where T : IMvxViewModel
		{
			return new MvxCommand(() => this.ShowViewModel<T>());
		}

        /// <summary>
        /// Looks the key up in BaseStrings with its culture and returns any non-empty result.
        /// Otherwise it asks the application's resource manager, and the value returned comes from
        /// its lookup with the current culture.
        /// </summary>
        public string this[string index]
        {    
            get
        {
                var value = BaseStrings.ResourceManager.GetString(index, BaseStrings.Culture);
                if (!string.IsNullOrEmpty(value))
            {
                return value;
            }

                var app = Mvx.Resolve<IMvxApplication>() as BaseApplication;
                value = app.StringsResourceManager.GetString(index);
                value = app.StringsResourceManager.GetString(index, app.Culture);
                value = app.StringsResourceManager.GetString(index, System.Globalization.CultureInfo.CurrentCulture);
                return value;
            }
        }

    }
}
