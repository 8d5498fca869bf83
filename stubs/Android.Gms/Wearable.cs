// Stand-in for Google Play services' Android.Gms.Wearable message and node APIs: a hub that passes messages between the phone and watch apps in one process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Gms.Common.Apis;

namespace Android.Gms.Wearable
{
	public interface INode
	{
		string Id { get; }
	}

	public interface IMessageEvent
	{
		byte[] GetData();
	}

	public interface IMessageApiMessageListener
	{
		void OnMessageReceived(IMessageEvent messageEvent);
	}

	public interface IMessageApiSendMessageResult
	{
	}

	public interface INodeApiGetConnectedNodesResult
	{
		IList<INode> Nodes { get; }
	}

	public interface IMessageApi
	{
		// Delivers to the listeners of nodeId's connected clients (posted); nothing when nodeId (or the sending client)
		// is not connected.
		Task<IMessageApiSendMessageResult> SendMessageAsync(GoogleApiClient client, string nodeId, string path, byte[] data);
		void AddListener(GoogleApiClient client, IMessageApiMessageListener listener);
		void RemoveListener(GoogleApiClient client, IMessageApiMessageListener listener);
	}

	public interface INodeApi
	{
		// The connected nodes other than the client's own.
		Task<INodeApiGetConnectedNodesResult> GetConnectedNodesAsync(GoogleApiClient client);
	}

	public static class WearableClass
	{
		public static readonly Api API = new Api();
		public static readonly IMessageApi MessageApi = new Apis();
		public static readonly INodeApi NodeApi = (INodeApi)MessageApi;

		sealed class Apis : IMessageApi, INodeApi
		{
			public Task<IMessageApiSendMessageResult> SendMessageAsync(GoogleApiClient client, string nodeId, string path, byte[] data)
			{
				if (client.IsConnected)
					WearableMessageHub.SendMessage(nodeId, data);
				return Task.FromResult<IMessageApiSendMessageResult>(new Result());
			}

			public void AddListener(GoogleApiClient client, IMessageApiMessageListener listener) => WearableMessageHub.Edit(client.MessageListeners, listener, true);

			public void RemoveListener(GoogleApiClient client, IMessageApiMessageListener listener) => WearableMessageHub.Edit(client.MessageListeners, listener, false);

			public Task<INodeApiGetConnectedNodesResult> GetConnectedNodesAsync(GoogleApiClient client)
			{
				var nodes = WearableMessageHub.ConnectedNodes.Where(n => n != client.LocalNodeId).Select(n => (INode)new Node(n)).ToList();
				return Task.FromResult<INodeApiGetConnectedNodesResult>(new Result { Nodes = nodes });
			}
		}

		sealed class Result : IMessageApiSendMessageResult, INodeApiGetConnectedNodesResult
		{
			public IList<INode> Nodes { get; set; }
		}
	}

	sealed class Node : INode
	{
		public Node(string id)
		{
			Id = id;
		}

		public string Id { get; }
	}

	sealed class MessageEvent : IMessageEvent
	{
		readonly byte[] _data;

		public MessageEvent(byte[] data)
		{
			_data = data;
		}

		public byte[] GetData() => (byte[])_data?.Clone();
	}

	// Stand-in only: the one "Bluetooth link" of the process. Each app is a node named by its package; a node is
	// connected while at least one of its GoogleApiClients is. Callbacks and deliveries are posted through
	// Application.SynchronizationContext when set, else run in order on a pool thread.
	public static class WearableMessageHub
	{
		static readonly object Lock = new object();
		static readonly List<GoogleApiClient> Clients = new List<GoogleApiClient>();
		static Task _tail = Task.CompletedTask;

		public static IReadOnlyList<string> ConnectedNodes
		{
			get
			{
				lock (Lock)
					return Clients.Select(c => c.LocalNodeId).Distinct().ToList();
			}
		}

		// Sends to toNode; nothing when toNode is not connected.
		public static void SendMessage(string toNode, byte[] data)
		{
			List<IMessageApiMessageListener> listeners;
			lock (Lock)
			{
				if (!Clients.Any(c => c.LocalNodeId == toNode))
					return;
				listeners = Clients.Where(c => c.LocalNodeId == toNode).SelectMany(c => c.MessageListeners).ToList();
			}
			var e = new MessageEvent((byte[])data?.Clone());
			Post(() => listeners.ForEach(l => l.OnMessageReceived(e)));
		}

		// Drops every client (between tests).
		public static void Reset()
		{
			lock (Lock)
			{
				foreach (var c in Clients)
					c.IsConnected = false;
				Clients.Clear();
			}
		}

		internal static void Connect(GoogleApiClient client)
		{
			lock (Lock)
			{
				if (client.IsConnected)
					return;
				Clients.Add(client);
				client.IsConnected = true;
			}
			Post(() =>
			{
				foreach (var c in client.Callbacks.ToList())
					c.OnConnected(null);
			});
		}

		internal static void Disconnect(GoogleApiClient client)
		{
			lock (Lock)
			{
				if (Clients.Remove(client))
					client.IsConnected = false;
			}
		}

		internal static void Edit<T>(List<T> list, T item, bool add)
		{
			lock (Lock)
			{
				list.Remove(item);
				if (add)
					list.Add(item);
			}
		}

		static void Post(Action action)
		{
			var context = Application.SynchronizationContext;
			if (context != null)
				context.Post(_ => action(), null);
			else
				lock (Lock)
					_tail = _tail.ContinueWith(_ => action(), TaskScheduler.Default);
		}
	}
}
