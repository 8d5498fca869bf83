/*
 * Wraps a GoogleApiClient with the Wearable API. Connect starts the connection; OnConnected then
 * registers this object as the message listener and raises OnConnect. Sending serialises a
 * WearDictionary's DataMap to bytes and sends them to each node connected at that moment.
 * Receiving turns each message's bytes back into a WearDictionary and raises DataReceived.
 * Dictionaries must come from NewDictionnary, because SendData casts to WearDictionary.
 */
using System;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Wearable;
using Android.OS;
using Ralsavik.Watch;

namespace Ralsavik.Wear
{
    /// <summary>
    /// A watch (or, on the watch, the phone) over the Wearable message API: each dictionary travels
    /// as one DataMap message to every connected node.
    /// </summary>
    public class AndroidWear : Java.Lang.Object, IWatch, GoogleApiClient.IConnectionCallbacks, IMessageApiMessageListener
    {
        /// <summary>
        /// SendData(data) always uses this path. OnMessageReceived does not check the path.
        /// </summary>
        const string DataPath = "/Data";
        readonly GoogleApiClient _client;

        public event EventHandler<MvxPebbleDataReceivedArgs> DataReceived;
        public event EventHandler OnConnect;

        public AndroidWear(Context context)
        {
            _client = new GoogleApiClient.Builder(context)
                .AddApi(WearableClass.API)
                .AddConnectionCallbacks(this)
                .Build();
        }

        public void Connect()
        {
            _client.Connect();
        }

        public void Disconnect()
        {
            // This undoes the listener registration made in OnConnected.
            WearableClass.MessageApi.RemoveListener(_client, this);
            _client.Disconnect();
        }

        public void OnConnected(Bundle connectionHint)
        {
            WearableClass.MessageApi.AddListener(_client, this);
            // Raised only after the listener is registered, so replies to messages sent from
            // OnConnect handlers are not missed.
            OnConnect?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A suspension is ignored and raises no event.
        /// </summary>
        public void OnConnectionSuspended(int cause)
        {
        }

        public IMvxPebbleDictionary NewDictionnary()
        {
            return new WearDictionary(new DataMap());
        }

        public void SendData(IMvxPebbleDictionary data)
        {
            SendData(DataPath, data);
        }

        /// <summary>
        /// Because this is async void, the caller gets control back at the first await and cannot
        /// observe completion or errors. Nodes are sent to one at a time, each awaited before the
        /// next. With no connected nodes, nothing is sent.
        /// </summary>
        public async void SendData(string path, IMvxPebbleDictionary data)
        {
            var bytes = ((WearDictionary)data).Map.ToByteArray();
            var nodes = await WearableClass.NodeApi.GetConnectedNodesAsync(_client);
            foreach (var node in nodes.Nodes)
                await WearableClass.MessageApi.SendMessageAsync(_client, node.Id, path, bytes);
        }

        public void OnMessageReceived(IMessageEvent messageEvent)
        {
            // Every message is decoded as a DataMap, whatever its path.
            DataReceived?.Invoke(this, new MvxPebbleDataReceivedArgs(new WearDictionary(DataMap.FromByteArray(messageEvent.GetData()))));
        }

        /// <summary>
        /// Integer keys become DataMap keys; whole numbers are stored as longs.
        /// </summary>
        class WearDictionary : IMvxPebbleDictionary
        {
            public WearDictionary(DataMap map)
            {
                Map = map;
            }

            public DataMap Map { get; }

            /// <summary>
            /// Keys are stored as the decimal strings of the ints, so key 500 is stored as "500".
            /// </summary>
            public bool Contains(int key) => Map.ContainsKey(key.ToString());

            public PebbleConstants.Button ButtonPressed()
            {
                var button = Long(PebbleConstants.ButtonPress);
                // A missing button key gives None.
                return button == null ? PebbleConstants.Button.None : (PebbleConstants.Button)button.Value;
            }

            /// <summary>
            /// This gives null when the key is absent, so callers can tell a missing value from 0.
            /// The other readers pass the key straight to DataMap, whose getters give a default for
            /// a missing key.
            /// </summary>
            public long? Long(int key) => Contains(key) ? Map.GetLong(key.ToString()) : (long?)null;

            public byte[] Bytes(int key) => Map.GetByteArray(key.ToString());

            public string String(int id) => Map.GetString(id.ToString());

            public double Double(int id) => Map.GetDouble(id.ToString());

            /// <summary>
            /// Both int and short widen to long, which Long reads back.
            /// </summary>
            public void Add(int key, int value) => Map.PutLong(key.ToString(), value);

            public void Add(int key, short value) => Map.PutLong(key.ToString(), value);

            public void Add(int key, byte[] value) => Map.PutByteArray(key.ToString(), value);

            public void Add(int key, string value) => Map.PutString(key.ToString(), value);

            /// <summary>
            /// Floats, such as WorkoutActivity's sensor values, arrive here widened to double.
            /// </summary>
            public void Add(int key, double value) => Map.PutDouble(key.ToString(), value);
        }
    }
}
