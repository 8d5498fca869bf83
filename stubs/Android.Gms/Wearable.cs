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
		string DisplayName { get; }
	}

	public interface IMessageEvent
	{
		string Path { get; }
		string SourceNodeId { get; }
		int RequestId { get; }
		byte[] GetData();
	}

	public interface IMessageApiMessageListener
	{
		void OnMessageReceived(IMessageEvent messageEvent);
	}

	public interface INodeApiNodeListener
	{
		void OnPeerConnected(INode peer);
		void OnPeerDisconnected(INode peer);
	}

	public interface IMessageApiSendMessageResult : IResult
	{
		int RequestId { get; }
	}

	public interface INodeApiGetConnectedNodesResult : IResult
	{
		IList<INode> Nodes { get; }
	}

	public interface IMessageApi
	{
		// Delivers to the listeners of nodeId's connected clients (posted); status TargetNodeNotConnected when nodeId
		// (or the sending client) is not connected.
		Task<IMessageApiSendMessageResult> SendMessageAsync(GoogleApiClient client, string nodeId, string path, byte[] data);
		void AddListener(GoogleApiClient client, IMessageApiMessageListener listener);
		void RemoveListener(GoogleApiClient client, IMessageApiMessageListener listener);
	}

	public interface INodeApi
	{
		// The connected nodes other than the client's own.
		Task<INodeApiGetConnectedNodesResult> GetConnectedNodesAsync(GoogleApiClient client);
		void AddListener(GoogleApiClient client, INodeApiNodeListener listener);
		void RemoveListener(GoogleApiClient client, INodeApiNodeListener listener);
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
				var id = client.IsConnected ? WearableMessageHub.SendMessage(client.LocalNodeId, nodeId, path, data) : -1;
				return Task.FromResult<IMessageApiSendMessageResult>(new Result(id));
			}

			public void AddListener(GoogleApiClient client, IMessageApiMessageListener listener) => WearableMessageHub.Edit(client.MessageListeners, listener, true);

			public void RemoveListener(GoogleApiClient client, IMessageApiMessageListener listener) => WearableMessageHub.Edit(client.MessageListeners, listener, false);

			public Task<INodeApiGetConnectedNodesResult> GetConnectedNodesAsync(GoogleApiClient client)
			{
				var nodes = WearableMessageHub.ConnectedNodes.Where(n => n != client.LocalNodeId).Select(n => (INode)new Node(n)).ToList();
				return Task.FromResult<INodeApiGetConnectedNodesResult>(new Result(0) { Nodes = nodes });
			}

			public void AddListener(GoogleApiClient client, INodeApiNodeListener listener) => WearableMessageHub.Edit(client.NodeListeners, listener, true);

			public void RemoveListener(GoogleApiClient client, INodeApiNodeListener listener) => WearableMessageHub.Edit(client.NodeListeners, listener, false);
		}

		sealed class Result : IMessageApiSendMessageResult, INodeApiGetConnectedNodesResult
		{
			public Result(int requestId)
			{
				RequestId = requestId;
				Status = new Statuses(requestId < 0 ? Statuses.TargetNodeNotConnected : Statuses.Success);
			}

			public Statuses Status { get; }
			public int RequestId { get; }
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
		public string DisplayName => Id;
	}

	sealed class MessageEvent : IMessageEvent
	{
		readonly byte[] _data;

		public MessageEvent(string path, byte[] data, string source, int requestId)
		{
			(Path, _data, SourceNodeId, RequestId) = (path, data, source, requestId);
		}

		public string Path { get; }
		public string SourceNodeId { get; }
		public int RequestId { get; }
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
		static int _requestId;

		public static IReadOnlyList<string> ConnectedNodes
		{
			get
			{
				lock (Lock)
					return Clients.Select(c => c.LocalNodeId).Distinct().ToList();
			}
		}

		// Sends to every other connected node; the request id, or -1 when no other node is connected.
		public static int SendMessage(string fromNode, string path, byte[] data) => ConnectedNodes.Where(n => n != fromNode).Select(n => SendMessage(fromNode, n, path, data)).DefaultIfEmpty(-1).Max();

		// Sends to toNode; the request id, or -1 when toNode is not connected.
		public static int SendMessage(string fromNode, string toNode, string path, byte[] data)
		{
			int id;
			List<IMessageApiMessageListener> listeners;
			lock (Lock)
			{
				if (!Clients.Any(c => c.LocalNodeId == toNode))
					return -1;
				id = ++_requestId;
				listeners = Clients.Where(c => c.LocalNodeId == toNode).SelectMany(c => c.MessageListeners).ToList();
			}
			var e = new MessageEvent(path, (byte[])data?.Clone(), fromNode, id);
			Post(() => listeners.ForEach(l => l.OnMessageReceived(e)));
			return id;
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
			List<INodeApiNodeListener> others;
			lock (Lock)
			{
				if (client.IsConnected)
					return;
				others = Peers(client);
				Clients.Add(client);
				client.IsConnected = true;
			}
			var node = new Node(client.LocalNodeId);
			Post(() =>
			{
				foreach (var c in client.Callbacks.ToList())
					c.OnConnected(null);
				others?.ForEach(l => l.OnPeerConnected(node));
			});
		}

		internal static void Disconnect(GoogleApiClient client)
		{
			List<INodeApiNodeListener> others;
			lock (Lock)
			{
				if (!Clients.Remove(client))
					return;
				client.IsConnected = false;
				others = Peers(client);
			}
			var node = new Node(client.LocalNodeId);
			if (others != null)
				Post(() => others.ForEach(l => l.OnPeerDisconnected(node)));
		}

		// The other nodes' node listeners when client's node has no other connected client, else null.
		static List<INodeApiNodeListener> Peers(GoogleApiClient client) => Clients.Any(c => c.LocalNodeId == client.LocalNodeId)
			? null
			: Clients.Where(c => c.LocalNodeId != client.LocalNodeId).SelectMany(c => c.NodeListeners).ToList();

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
