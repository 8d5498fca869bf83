// Stand-in for Mono.Android's Android.OS (Bundle, Handler, Vibrator), Android.Hardware (sensors fed by the host) and Android.Media (a player that records what it played).
using System;
using System.Collections.Generic;
using System.Linq;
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

		T Get<T>(string key, T defaultValue) => _map.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

		public bool ContainsKey(string key) => _map.ContainsKey(key);

		public ICollection<string> KeySet() => _map.Keys.ToList();

		public void PutString(string key, string value) => _map[key] = value;

		public string GetString(string key) => Get<string>(key, null);

		public void PutInt(string key, int value) => _map[key] = value;

		public int GetInt(string key) => Get(key, 0);

		public void PutLong(string key, long value) => _map[key] = value;

		public long GetLong(string key) => Get(key, 0L);

		public void PutBoolean(string key, bool value) => _map[key] = value;

		public bool GetBoolean(string key) => Get(key, false);

		public void PutBundle(string key, Bundle value) => _map[key] = value;

		public Bundle GetBundle(string key) => Get<Bundle>(key, null);

		internal void PutObject(string key, object value) => _map[key] = value;
	}

	// Posts through Application.SynchronizationContext when set, else runs inline.
	public class Handler : Java.Lang.Object
	{
		public Handler()
		{
		}

		public bool Post(Action action)
		{
			Application.Post(action);
			return true;
		}
	}

	// Records the vibrations asked for.
	public class Vibrator : Java.Lang.Object
	{
		internal static readonly Vibrator Instance = new Vibrator();

		public long LastDuration { get; private set; }

		public int Count { get; private set; }

		public void Vibrate(long milliseconds)
		{
			LastDuration = milliseconds;
			Count++;
		}
	}
}

namespace Android.Hardware
{
	public enum SensorType
	{
		Accelerometer = 1,
	}

	public enum SensorDelay
	{
		Game = 1,
	}

	public enum SensorStatus
	{
		AccuracyHigh = 3,
	}

	public sealed class Sensor : Java.Lang.Object
	{
		internal Sensor(SensorType type)
		{
			Type = type;
		}

		public SensorType Type { get; }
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
		void OnSensorChanged(SensorEvent e);
	}

	public class SensorManager : Java.Lang.Object
	{
		internal static readonly SensorManager Instance = new SensorManager();
		readonly Dictionary<SensorType, Sensor> _sensors = new Dictionary<SensorType, Sensor>();
		readonly List<(ISensorEventListener Listener, Sensor Sensor)> _listeners = new List<(ISensorEventListener, Sensor)>();

		public Sensor GetDefaultSensor(SensorType type)
		{
			// This always yields a sensor, made on first request; Android returns null when the
			// device has no sensor of that type.
			lock (_sensors)
				return _sensors.TryGetValue(type, out var s) ? s : _sensors[type] = new Sensor(type);
		}

		public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay rate)
		{
			lock (_listeners)
				_listeners.Add((listener, sensor));
			// The pair is stored even for a null sensor; Android returns false without registering
			// anything in that case.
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
			// The timestamp is DateTime.UtcNow in nanoseconds (100 ns per tick), not Android's
			// sensor clock.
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
			// Completion is posted at once, not after the sound would have ended.
			Application.Post(() =>
			{
				IsPlaying = false;
				Completion?.Invoke(this, EventArgs.Empty);
			});
		}

		public void Release() => IsPlaying = false;
	}
}
