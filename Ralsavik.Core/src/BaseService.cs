/*
 * Base for services: each instance resolves the messenger and Azure service when it is built. It
 * keeps every subscription token it creates in its own list, because a messenger subscription can
 * end once its token is no longer referenced.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;

namespace Ralsavik.Core
{
    /// <summary>
    /// Base class of all services.
    /// </summary>
    public abstract class BaseService
    {
        protected IMvxMessenger Messenger;
        protected IAzureService AzureService;
        protected List<MvxSubscriptionToken> Tokens;

        protected BaseService()
        {
            //all services should have their own lifecycle and should NOT be singletons
            Messenger = Mvx.Resolve<IMvxMessenger>();
            Tokens = new List<MvxSubscriptionToken>();
            AzureService = Mvx.Resolve<IAzureService>();
        }

        protected void Subscribe<TMessage>(Action<TMessage> action) where TMessage : MvxMessage
        {
            Tokens.Add(Messenger.Subscribe(action));
        }

        protected void SubscribeModel<TModel>(Action action) where TModel : BaseModel
        {
            // Wraps the parameterless action so it runs on every ModelChangedMsg<TModel>, such as
            // the one Reload publishes.
            Tokens.Add(Messenger.Subscribe((ModelChangedMsg<TModel> msg) => { action.Invoke(); }));
        }




    }
}
