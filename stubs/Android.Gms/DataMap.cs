// Stand-in for Google Play services' Android.Gms.Wearable.DataMap: typed values by string key, written to and read from bytes.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Android.Gms.Wearable
{
	// Longs, doubles, strings and byte arrays; a getter of a missing key or another type gives 0 or null.
	public class DataMap : Java.Lang.Object
	{
		readonly Dictionary<string, object> _map = new Dictionary<string, object>();

		public void PutLong(string key, long value) => _map[key] = value;

		public void PutDouble(string key, double value) => _map[key] = value;

		public void PutString(string key, string value) => _map[key] = value;

		public void PutByteArray(string key, byte[] value) => _map[key] = value;

		public long GetLong(string key) => _map.TryGetValue(key, out var v) && v is long l ? l : 0;

		public double GetDouble(string key) => _map.TryGetValue(key, out var v) && v is double d ? d : 0;

		public string GetString(string key) => _map.TryGetValue(key, out var v) ? v as string : null;

		public byte[] GetByteArray(string key) => _map.TryGetValue(key, out var v) ? v as byte[] : null;

		public bool ContainsKey(string key) => _map.ContainsKey(key);

		// Count, then per entry: key, type (0 null, 1 long, 2 double, 3 string, 4 bytes), value.
		public byte[] ToByteArray()
		{
			var ms = new MemoryStream();
			using (var w = new BinaryWriter(ms, Encoding.UTF8))
			{
				w.Write(_map.Count);
				foreach (var (key, value) in _map)
				{
					w.Write(key);
					switch (value)
					{
						case long l:
							w.Write((byte)1);
							w.Write(l);
							break;
						case double d:
							w.Write((byte)2);
							w.Write(d);
							break;
						case string s:
							w.Write((byte)3);
							w.Write(s);
							break;
						case byte[] b:
							w.Write((byte)4);
							w.Write(b.Length);
							w.Write(b);
							break;
						default:
							w.Write((byte)0);
							break;
					}
				}
			}
			return ms.ToArray();
		}

		public static DataMap FromByteArray(byte[] bytes)
		{
			var map = new DataMap();
			using var r = new BinaryReader(new MemoryStream(bytes), Encoding.UTF8);
			for (var n = r.ReadInt32(); n > 0; n--)
			{
				var key = r.ReadString();
				map._map[key] = r.ReadByte() switch
				{
					1 => r.ReadInt64(),
					2 => r.ReadDouble(),
					3 => r.ReadString(),
					4 => r.ReadBytes(r.ReadInt32()),
					_ => null,
				};
			}
			return map;
		}
	}
}
