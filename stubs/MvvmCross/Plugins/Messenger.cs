// Stand-in for the MvvmCross 4 Messenger plugin: synchronous hub keyed on the exact message type.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.Messenger
{
	public abstract class MvxMessage
	{
		protected MvxMessage(object sender)
		{
			if (sender == null)
			{
				throw new ArgumentNullException(nameof(sender));
			}
			Sender = sender;
		}

		public object Sender { get; private set; }
	}

	public enum MvxReference
	{
		Weak
	}

	public sealed class MvxSubscriptionToken : IDisposable
	{
		private readonly Action _unsubscribe;

		internal MvxSubscriptionToken(Action unsubscribe)
		{
			_unsubscribe = unsubscribe;
		}

		public void Dispose()
		{
			_unsubscribe();
		}
	}

	public interface IMvxMessenger
	{
		MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
		void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
	}

	// Subscriptions are always held strongly (whatever MvxReference says) until their token is disposed or unsubscribed.
	public class MvxMessengerHub : IMvxMessenger
	{
		private readonly Dictionary<Type, Dictionary<MvxSubscriptionToken, Delegate>> _subscriptions = new Dictionary<Type, Dictionary<MvxSubscriptionToken, Delegate>>();

		/// <summary>
		/// The tag argument is ignored in this stub, unlike MvvmCross, whose hub keeps it with the
		/// subscription so subscriptions can be counted by tag.
		/// </summary>
		public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
		{
			MvxSubscriptionToken token = null;
			token = new MvxSubscriptionToken(() => Unsubscribe<TMessage>(token));
			lock (_subscriptions)
			{
				Dictionary<MvxSubscriptionToken, Delegate> subscribers;
				if (!_subscriptions.TryGetValue(typeof(TMessage), out subscribers))
				{
					_subscriptions[typeof(TMessage)] = subscribers = new Dictionary<MvxSubscriptionToken, Delegate>();
				}
				subscribers[token] = deliveryAction;
			}
			return token;
		}

		public void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage
		{
			lock (_subscriptions)
			{
				Dictionary<MvxSubscriptionToken, Delegate> subscribers;
				if (_subscriptions.TryGetValue(typeof(TMessage), out subscribers))
				{
					subscribers.Remove(subscriptionToken);
				}
			}
		}

		// Delivers on the caller's thread to the subscribers present when publishing starts.
		public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
		{
			// Unlike MvvmCross, which throws ArgumentNullException for a null message, this stub
			// passes null on to any subscribers.
			Delegate[] snapshot;
			lock (_subscriptions)
			{
				Dictionary<MvxSubscriptionToken, Delegate> subscribers;
				if (!_subscriptions.TryGetValue(typeof(TMessage), out subscribers))
				{
					return;
				}
				snapshot = subscribers.Values.ToArray();
			}
			foreach (Action<TMessage> action in snapshot)
			{
				action(message);
			}
		}
	}

	public class PluginLoader : IMvxPluginLoader
	{
		public static PluginLoader Instance { get; } = new PluginLoader();

		public void EnsureLoaded()
		{
			if (!Mvx.CanResolve<IMvxMessenger>())
			{
				Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
			}
		}
	}
}
