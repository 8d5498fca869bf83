// Stand-in for Mono.Android's Android.Content (Context, Intent, ...), Android.Content.Res (resources read from the registered folders) and Android.Net.Uri.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Hardware;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string VibratorService = "vibrator";
		public const string SensorService = "sensor";
		public const string InputMethodService = "input_method";
		public const string LayoutInflaterService = "layout_inflater";

		protected Context()
		{
		}

		public virtual string PackageName => ResourceIdManager.Package;

		public virtual Resources Resources => Resources.Instance;

		public virtual Context ApplicationContext => Application.Context;

		public virtual ContentResolver ContentResolver => ContentResolver.Instance;

		public string GetString(int resId) => Resources.GetString(resId);

		public virtual Java.Lang.Object GetSystemService(string name) => name switch
		{
			VibratorService => Vibrator.Instance,
			SensorService => SensorManager.Instance,
			InputMethodService => InputMethodManager.Instance,
			LayoutInflaterService => LayoutInflater.From(this),
			_ => null,
		};

		// Goes through Application.ActivityLauncher with request code -1.
		public virtual void StartActivity(Intent intent) => Application.ActivityLauncher.LaunchActivity(this, intent, -1);

		public void StartActivity(Type type) => StartActivity(new Intent(this, type));
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionGetContent = "android.intent.action.GET_CONTENT";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		public Intent()
		{
		}

		public Intent(string action)
		{
			Action = action;
		}

		/// <summary>
		/// packageContext is ignored, whereas Android takes the component's package from it.
		/// </summary>
		public Intent(Context packageContext, Type type)
		{
			ActivityType = type;
		}

		// The explicit target activity class (Android's component).
		public Type ActivityType { get; set; }

		public string Action { get; set; }

		public string Type { get; set; }

		public Android.Net.Uri Data { get; set; }

		public Bundle Extras { get; private set; }

		public Intent SetAction(string action)
		{
			Action = action;
			return this;
		}

		public Intent SetType(string type)
		{
			Type = type;
			return this;
		}

		Intent Put(Action<Bundle> put)
		{
			put(Extras ??= new Bundle());
			return this;
		}

		public Intent PutExtra(string name, string value) => Put(b => b.PutString(name, value));

		public Intent PutExtra(string name, int value) => Put(b => b.PutInt(name, value));

		public Intent PutExtra(string name, Bundle value) => Put(b => b.PutBundle(name, value));

		public Bundle GetBundleExtra(string name) => Extras?.GetBundle(name);

		// An ACTION_CHOOSER intent holding the target under ExtraIntent and the title under ExtraTitle.
		public static Intent CreateChooser(Intent target, string title)
		{
			var chooser = new Intent(ActionChooser).PutExtra(ExtraTitle, title);
			chooser.Extras.PutObject(ExtraIntent, target);
			return chooser;
		}
	}

	// Opens a Uri's stream from the file at its Path.
	public class ContentResolver : Java.Lang.Object
	{
		internal static readonly ContentResolver Instance = new ContentResolver();

		/// <summary>
		/// Every scheme is read as a file path. Android instead resolves content URIs through their
		/// provider.
		/// </summary>
		public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(uri.Path);
	}

	public interface IDialogInterface
	{
	}

	public enum DialogButtonType
	{
		Positive = -1,
		Negative = -2,
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; }
	}
}

// The project imports this namespace.
namespace Android.Content.PM
{
	internal static class NamespacePlaceholder
	{
	}
}

namespace Android.Content.Res
{
	public enum Orientation
	{
		Portrait = 1,
	}

	public class Configuration : Java.Lang.Object
	{
		public Orientation Orientation { get; set; } = Orientation.Portrait;
	}

	// Reads values/*.xml, layouts and menus of the folders registered with ResourceIdManager.Register.
	public class Resources : Java.Lang.Object
	{
		internal static readonly Resources Instance = new Resources();

		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message)
			{
			}
		}

		public Configuration Configuration { get; } = new Configuration();

		static string Value(int id, string kind)
		{
			var v = ResourceIdManager.GetValue(id, kind)?.Value.Trim() ?? throw new NotFoundException($"no {kind} resource 0x{id:x}");
			return v.StartsWith("@" + kind + "/") ? Value(ResourceIdManager.ResolveReference(v), kind) : v;
		}

		public string GetString(int id) => Unescape(Value(id, "string"));

		public Color GetColor(int id)
		{
			var v = Value(id, "color");
			return Color.ParseColor(v.StartsWith("@android:color/") ? v.Substring(15) : v);
		}

		/// <summary>
		/// Only the number is kept and the unit is dropped, so "16dp" gives 16. Android scales dp
		/// and sp values by the display metrics.
		/// </summary>
		public int GetDimensionPixelSize(int id) => (int)Math.Round(double.Parse(Regex.Match(Value(id, "dimen"), @"-?[\d.]+").Value, CultureInfo.InvariantCulture));

		// name may be "type/name" or "package:type/name"; 0 when unknown or when defPackage is "android".
		public int GetIdentifier(string name, string defType, string defPackage)
		{
			if (defPackage == "android")
				return 0;
			name = name.Substring(name.IndexOf(':') + 1);
			var slash = name.IndexOf('/');
			return slash < 0 ? ResourceIdManager.GetIdentifier(name, defType) : ResourceIdManager.GetIdentifier(name.Substring(slash + 1), name.Substring(0, slash));
		}

		internal static string Unescape(string v)
		{
			if (v.Length >= 2 && v[0] == '"' && v[v.Length - 1] == '"')
				v = v.Substring(1, v.Length - 2);
			var sb = new StringBuilder();
			for (var i = 0; i < v.Length; i++)
			{
				var c = v[i];
				if (c == '\\' && i + 1 < v.Length)
				{
					c = v[++i];
					c = c == 'n' ? '\n' : c == 't' ? '\t' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		// A literal, or "@string/x" resolved.
		internal static string Text(string v) => v != null && v.StartsWith("@string/") ? Instance.GetString(ResourceIdManager.ResolveReference(v)) : v;
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string _s;

		Uri(string s)
		{
			_s = s;
		}

		public static Uri Parse(string uriString) => new Uri(uriString);

		System.Uri Parsed => System.Uri.TryCreate(_s, UriKind.Absolute, out var u) ? u : null;

		public string Path => Parsed is System.Uri u ? (u.IsFile ? u.LocalPath : System.Uri.UnescapeDataString(u.AbsolutePath)) : _s;

		public override string ToString() => _s;
	}
}
