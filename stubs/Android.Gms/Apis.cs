// Stand-in for Google Play services' Android.Gms.Common.Apis (GoogleApiClient, Api): clients of the in-process Wearable hub.
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Wearable;
using Android.OS;

namespace Android.Gms.Common.Apis
{
	public class Api : Java.Lang.Object
	{
		internal Api()
		{
		}
	}

	// One app's connection to Play services. Here only the Wearable API: a connected client is its app's node
	// (LocalNodeId) on WearableMessageHub.
	public class GoogleApiClient : Java.Lang.Object
	{
		internal readonly List<IConnectionCallbacks> Callbacks = new List<IConnectionCallbacks>();
		internal readonly List<IMessageApiMessageListener> MessageListeners = new List<IMessageApiMessageListener>();

		GoogleApiClient(string localNodeId)
		{
			LocalNodeId = localNodeId;
		}

		// Stand-in only: the hub node this client speaks for: its app's package name.
		public string LocalNodeId { get; }

		public bool IsConnected { get; internal set; }

		// Joins the hub; OnConnected follows (posted).
		public void Connect() => WearableMessageHub.Connect(this);

		// Leaves the hub; its listeners stay registered for a later Connect but hear nothing meanwhile.
		public void Disconnect() => WearableMessageHub.Disconnect(this);

		public interface IConnectionCallbacks
		{
			void OnConnected(Bundle connectionHint);
		}

		public class Builder : Java.Lang.Object
		{
			readonly List<IConnectionCallbacks> _callbacks = new List<IConnectionCallbacks>();
			readonly string _node;

			// Phone and watch share one process here, so the app (package) of the context is the node.
			public Builder(Context context)
			{
				_node = context.ApplicationContext.PackageName;
			}

			public Builder AddApi(Api api) => this;

			public Builder AddConnectionCallbacks(IConnectionCallbacks callbacks)
			{
				_callbacks.Add(callbacks);
				return this;
			}

			public GoogleApiClient Build()
			{
				var client = new GoogleApiClient(_node);
				client.Callbacks.AddRange(_callbacks);
				return client;
			}
		}
	}
}
