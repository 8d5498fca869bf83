// Stand-in for Mono.Android's Android.Runtime (Register, JNI handle enum) and the resource id registry that aapt would build.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}

	public enum JniHandleOwnership
	{
	}

	// Ids resolve to (kind, name) through the nested classes of every registered Resource class;
	// files and values come from the registered resource folders.
	public static class ResourceIdManager
	{
		static readonly object Lock = new object();
		static readonly List<string> Folders = new List<string>();
		static readonly Dictionary<string, int> Ids = new Dictionary<string, int>();
		static readonly Dictionary<string, int> IdsIgnoreCase = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<int, List<(string Kind, string Name)>> Names = new Dictionary<int, List<(string, string)>>();
		static Dictionary<string, XElement> _values;
		static int _nextId = 0x7e000000;
		internal static string Package;

		static ResourceIdManager()
		{
			foreach (var f in typeof(Android.Resource.Id).GetFields())
				Add("id", "android:" + f.Name.ToLowerInvariant(), (int)f.GetValue(null));
		}

		public static void UpdateIdValues()
		{
		}

		public static void Register(Type resourceClass, string resourcesFolder)
		{
			lock (Lock)
			{
				Package ??= resourceClass.Namespace?.ToLowerInvariant();
				if (resourcesFolder != null && !Folders.Contains(resourcesFolder))
					Folders.Add(resourcesFolder);
				_values = null;
				foreach (var nested in resourceClass.GetNestedTypes())
				{
					var kind = nested.Name switch
					{
						"Dimension" => "dimen",
						"Attribute" => "attr",
						"Animation" => "anim",
						"Boolean" => "bool",
						_ => nested.Name.ToLowerInvariant(),
					};
					foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
						if (f.FieldType == typeof(int))
							Add(kind, f.Name, (int)f.GetValue(null));
				}
			}
		}

		static void Add(string kind, string name, int id)
		{
			var key = kind + "/" + name;
			if (!Ids.TryAdd(key, id))
				return;
			IdsIgnoreCase.TryAdd(key, id);
			if (!Names.TryGetValue(id, out var list))
				Names[id] = list = new List<(string, string)>();
			list.Add((kind, name));
		}

		// kind is Android's type name: id, layout, menu, string, drawable, color, dimen, raw, ...; 0 when unknown.
		public static int GetIdentifier(string name, string kind)
		{
			lock (Lock)
				return Ids.TryGetValue(kind + "/" + name, out var id) || IdsIgnoreCase.TryGetValue(kind + "/" + name, out id) ? id : 0;
		}

		// "@+id/x", "@id/x", "@layout/x", "@android:id/x" or a number; a name no Resource class has gets a new id
		// (so layouts may use names the classes lack).
		public static int ResolveReference(string reference)
		{
			if (string.IsNullOrEmpty(reference))
				return 0;
			if (int.TryParse(reference, out var n))
				return n;
			var slash = reference.IndexOf('/');
			if ((reference[0] != '@' && reference[0] != '?') || slash < 0)
				return 0;
			var kind = reference.Substring(1, slash - 1).TrimStart('+');
			var name = reference.Substring(slash + 1);
			if (kind.StartsWith("android:"))
			{
				kind = kind.Substring(8);
				name = "android:" + name;
			}
			lock (Lock)
			{
				var id = GetIdentifier(name, kind);
				if (id == 0)
					Add(kind, name, id = ++_nextId);
				return id;
			}
		}

		public static bool TryGetName(int id, out string kind, out string name)
		{
			lock (Lock)
			{
				var found = Names.TryGetValue(id, out var list);
				(kind, name) = found ? list[0] : (null, null);
				return found;
			}
		}

		// The file for a layout, menu, drawable, raw, ... id: <folder>/<kind>/<name>.*, matched case-insensitively.
		public static string FindFile(int id)
		{
			List<(string Kind, string Name)> names;
			lock (Lock)
				if (!Names.TryGetValue(id, out names))
					return null;
			foreach (var (kind, name) in names)
				foreach (var folder in Folders.ToArray())
				{
					var dir = Path.Combine(folder, kind);
					var file = Directory.Exists(dir) ? Directory.EnumerateFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) : null;
					if (file != null)
						return file;
				}
			return null;
		}

		// The <string>, <color>, <dimen>, ... element of values/*.xml for an id of that kind.
		internal static XElement GetValue(int id, string kind)
		{
			lock (Lock)
			{
				if (_values == null)
				{
					_values = new Dictionary<string, XElement>(StringComparer.OrdinalIgnoreCase);
					foreach (var folder in Folders)
						if (Directory.Exists(Path.Combine(folder, "values")))
							foreach (var file in Directory.GetFiles(Path.Combine(folder, "values"), "*.xml"))
								foreach (var e in XDocument.Load(file).Root.Elements())
								{
									var k = e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName.EndsWith("array") ? "array" : e.Name.LocalName;
									_values.TryAdd(k + "/" + (string)e.Attribute("name"), e);
								}
				}
				if (Names.TryGetValue(id, out var names))
					foreach (var (k, name) in names)
						if (k == kind && _values.TryGetValue(k + "/" + name, out var e))
							return e;
				return null;
			}
		}
	}
}

namespace Android
{
	public static class Resource
	{
		public static class Id
		{
			public const int Content = 16908290;
			public const int Home = 16908332;
		}
	}
}
