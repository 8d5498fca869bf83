// Stand-in for Mono.Android's Android.OS (Bundle, Handler, Looper, Vibrator), Android.Hardware (sensors fed by the host) and Android.Media (a player that records what it played).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Android.OS
{
	public sealed class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> _map = new Dictionary<string, object>();

		public Bundle()
		{
		}

		public Bundle(Bundle b)
		{
			PutAll(b);
		}

		public void PutAll(Bundle bundle)
		{
			if (bundle != null)
				foreach (var kv in bundle._map)
					_map[kv.Key] = kv.Value;
		}

		T Get<T>(string key, T defaultValue) => _map.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

		public bool IsEmpty => _map.Count == 0;

		public int Size() => _map.Count;

		public bool ContainsKey(string key) => _map.ContainsKey(key);

		public ICollection<string> KeySet() => _map.Keys.ToList();

		public void Remove(string key) => _map.Remove(key);

		public void Clear() => _map.Clear();

		public Java.Lang.Object Get(string key) => _map.TryGetValue(key, out var v) ? v as Java.Lang.Object ?? new Java.Lang.Object { Value = v } : null;

		public void PutString(string key, string value) => _map[key] = value;

		public string GetString(string key) => Get<string>(key, null);

		public string GetString(string key, string defaultValue) => Get(key, defaultValue);

		public void PutInt(string key, int value) => _map[key] = value;

		public int GetInt(string key) => Get(key, 0);

		public int GetInt(string key, int defaultValue) => Get(key, defaultValue);

		public void PutLong(string key, long value) => _map[key] = value;

		public long GetLong(string key) => Get(key, 0L);

		public long GetLong(string key, long defaultValue) => Get(key, defaultValue);

		public void PutBoolean(string key, bool value) => _map[key] = value;

		public bool GetBoolean(string key) => Get(key, false);

		public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);

		public void PutBundle(string key, Bundle value) => _map[key] = value;

		public Bundle GetBundle(string key) => Get<Bundle>(key, null);

		public void PutStringArrayList(string key, IList<string> value) => _map[key] = value?.ToList();

		public IList<string> GetStringArrayList(string key) => Get<List<string>>(key, null);

		internal void PutObject(string key, object value) => _map[key] = value;
	}

	public interface IBinder
	{
	}

	public sealed class Looper : Java.Lang.Object
	{
		public static Looper MainLooper { get; } = new Looper();

		public static Looper MyLooper() => MainLooper;
	}

	// Posts through Application.SynchronizationContext when set, else runs inline (delayed ones on a timer thread).
	public class Handler : Java.Lang.Object
	{
		CancellationTokenSource _cts = new CancellationTokenSource();

		public Handler()
		{
		}

		public Handler(Looper looper)
		{
		}

		public bool Post(Action action)
		{
			Application.Post(action);
			return true;
		}

		public bool PostDelayed(Action action, long delayMillis)
		{
			var token = _cts.Token;
			Task.Delay(TimeSpan.FromMilliseconds(delayMillis), token).ContinueWith(t => Application.Post(() =>
			{
				if (!token.IsCancellationRequested)
					action();
			}), token, TaskContinuationOptions.NotOnCanceled, TaskScheduler.Default);
			return true;
		}

		public void RemoveCallbacksAndMessages(Java.Lang.Object token)
		{
			_cts.Cancel();
			_cts = new CancellationTokenSource();
		}
	}

	// Records the vibrations asked for.
	public class Vibrator : Java.Lang.Object
	{
		internal static readonly Vibrator Instance = new Vibrator();

		public bool HasVibrator => true;

		public long LastDuration { get; private set; }

		public int Count { get; private set; }

		public void Vibrate(long milliseconds)
		{
			LastDuration = milliseconds;
			Count++;
		}

		public void Vibrate(long[] pattern, int repeat) => Vibrate(pattern.Where((p, i) => i % 2 == 1).Sum());

		public void Cancel()
		{
		}
	}
}

namespace Android.Hardware
{
	public enum SensorType
	{
		Accelerometer = 1,
		Gyroscope = 4,
	}

	public enum SensorDelay
	{
		Fastest = 0,
		Game = 1,
		Ui = 2,
		Normal = 3,
	}

	public enum SensorStatus
	{
		Unreliable = 0,
		AccuracyLow = 1,
		AccuracyMedium = 2,
		AccuracyHigh = 3,
	}

	public sealed class Sensor : Java.Lang.Object
	{
		internal Sensor(SensorType type)
		{
			Type = type;
		}

		public SensorType Type { get; }

		public string Name => Type.ToString();
	}

	public sealed class SensorEvent : Java.Lang.Object
	{
		public Sensor Sensor { get; internal set; }

		public IList<float> Values { get; internal set; }

		public long Timestamp { get; internal set; }

		public SensorStatus Accuracy { get; internal set; }
	}

	public interface ISensorEventListener
	{
		void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy);
		void OnSensorChanged(SensorEvent e);
	}

	public class SensorManager : Java.Lang.Object
	{
		internal static readonly SensorManager Instance = new SensorManager();
		readonly Dictionary<SensorType, Sensor> _sensors = new Dictionary<SensorType, Sensor>();
		readonly List<(ISensorEventListener Listener, Sensor Sensor)> _listeners = new List<(ISensorEventListener, Sensor)>();

		public Sensor GetDefaultSensor(SensorType type)
		{
			lock (_sensors)
				return _sensors.TryGetValue(type, out var s) ? s : _sensors[type] = new Sensor(type);
		}

		public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay rate)
		{
			lock (_listeners)
				_listeners.Add((listener, sensor));
			return sensor != null;
		}

		public void UnregisterListener(ISensorEventListener listener) => UnregisterListener(listener, null);

		public void UnregisterListener(ISensorEventListener listener, Sensor sensor)
		{
			lock (_listeners)
				_listeners.RemoveAll(x => x.Listener == listener && (sensor == null || x.Sensor == sensor));
		}

		// The host feeds a sample: every listener of that sensor gets OnSensorChanged on the caller's thread.
		public void PushSample(SensorType type, params float[] values)
		{
			var e = new SensorEvent { Sensor = GetDefaultSensor(type), Values = values, Timestamp = DateTime.UtcNow.Ticks * 100, Accuracy = SensorStatus.AccuracyHigh };
			(ISensorEventListener, Sensor)[] targets;
			lock (_listeners)
				targets = _listeners.Where(x => x.Sensor == e.Sensor).ToArray();
			foreach (var (listener, _) in targets)
				listener.OnSensorChanged(e);
		}
	}
}

namespace Android.Media
{
	// Plays nothing; records the name of the last raw resource started.
	public class MediaPlayer : Java.Lang.Object
	{
		readonly string _name;

		MediaPlayer(string name)
		{
			_name = name;
		}

		public static string LastPlayed { get; private set; }

		public static int PlayCount { get; private set; }

		public static MediaPlayer Create(Context context, int resid)
		{
			Runtime.ResourceIdManager.TryGetName(resid, out _, out var name);
			return new MediaPlayer(name ?? resid.ToString());
		}

		public bool IsPlaying { get; private set; }

		public event EventHandler Completion;

		public void Start()
		{
			IsPlaying = true;
			LastPlayed = _name;
			PlayCount++;
			Application.Post(() =>
			{
				IsPlaying = false;
				Completion?.Invoke(this, EventArgs.Empty);
			});
		}

		public void Stop() => IsPlaying = false;

		public void Release() => IsPlaying = false;
	}
}
