// Stand-in for an Android device's screen: what the apps show, as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
	public sealed partial class Host
	{
		// The phone's screen (and the watch's), then the vibration and sound since the last Screen().
		public string Screen() => Call(() =>
		{
			var sb = new StringBuilder();
			_s.Phone.Render(sb);
			_s.Phone.Watch?.Render(sb);
			// Count and LastDuration belong to this stub's Vibrator. Android's Vibrator keeps no
			// record of past vibrations.
			var vibrator = (Vibrator)Application.Context.GetSystemService(Context.VibratorService);
			if (vibrator.Count != _s.Vibrations)
				sb.AppendLine($"vibrated {vibrator.LastDuration} ms");
			// PlayCount and LastPlayed are static members of this stub's MediaPlayer. Android's
			// MediaPlayer has neither.
			if (MediaPlayer.PlayCount != _s.Sounds)
				sb.AppendLine("sound: " + MediaPlayer.LastPlayed);
			(_s.Vibrations, _s.Sounds) = (vibrator.Count, MediaPlayer.PlayCount);
			return sb.ToString();
		}, TimeSpan.Zero);

		void Render(StringBuilder sb)
		{
			var a = _launcher.Top;
			sb.Append("=== ").Append(_isWatch ? "watch" : "phone");
			if (a == null)
			{
				sb.AppendLine(": (no activity)");
				return;
			}
			var root = Root();
			var bar = Shown(root).OfType<Toolbar>().FirstOrDefault();
			sb.AppendLine($": {a.GetType().Name} {Q(bar?.Title ?? a.Title)}");
			foreach (var c in Children(root))
				Walk(sb, c, 1);
			var menu = Items(a.OptionsMenu).ToList();
			if (menu.Count > 0)
				sb.AppendLine("menu: " + string.Join(" | ", menu.Select(Item)));
			if (a.CurrentActionMode is ActionMode mode)
				sb.AppendLine($"action mode {Q(mode.Title)}: " + string.Join(" | ", Items(mode.Menu).Select(Item)));
			// Dialog.OpenDialogs is a static list in this stub. Android's Dialog class offers no
			// list of open dialogs.
			foreach (var d in Android.App.Dialog.OpenDialogs.Where(Owns))
			{
				sb.AppendLine("dialog " + Q(d.Title));
				Walk(sb, d.ContentView, 1);
			}
		}

		static void Walk(StringBuilder sb, View v, int depth)
		{
			if (v == null || v.Visibility != ViewStates.Visible)
				return;
			var line = Describe(v);
			if (line != null)
				sb.Append(' ', depth++ * 2).AppendLine(line);
			if (v is AdapterView or RecyclerView)
				Rows(sb, (ViewGroup)v, depth);
			else if (v is NavigationView nav)
			{
				foreach (var c in Children(v))
					Walk(sb, c, depth);
				var n = 0;
				foreach (var i in Items(nav.Menu))
					sb.Append(' ', depth * 2).AppendLine($"{++n}. {Title(i)}{(i.IsChecked ? " *" : "")}");
			}
			else if (v is not NumberPicker && (IsFramework(v.GetType()) || Props(v).Length == 0))
				foreach (var c in Children(v))
					Walk(sb, c, depth);
		}

		static void Rows(StringBuilder sb, ViewGroup list, int depth)
		{
			for (var i = 0; i < list.ChildCount; i++)
			{
				var row = list.GetChildAt(i);
				if (row.Visibility != ViewStates.Visible)
					continue;
				string label = (i + 1).ToString(), state = row.Activated ? " (selected)" : "";
				if (list is ExpandableListView e)
				{
					var p = e.GetExpandableListPosition(i);
					var g = ExpandableListView.GetPackedPositionGroup(p) + 1;
					var child = ExpandableListView.GetPackedPositionType(p) == PackedPositionType.Child;
					label = child ? $"  {g}.{ExpandableListView.GetPackedPositionChild(p) + 1}" : g.ToString();
					state += !child && e.IsGroupExpanded(g - 1) ? " (open)" : "";
				}
				var parts = Shown(row).Select(x => x switch
				{
					CompoundButton c => (TextOf(x) is { Length: > 0 } t ? Q(t) + " " : "") + (c.Checked ? "[x]" : "[ ]"),
					TextView t => t.Text.Length > 0 ? t.Text : null,
					ViewGroup => null,
					_ when x.Background is Android.Graphics.Drawables.ColorDrawable d => d.Color.ToString(),
					_ => Props(x),
				}).Where(s => !string.IsNullOrEmpty(s));
				sb.Append(' ', depth * 2).AppendLine($"{label}. {string.Join(" | ", parts)}{state}");
			}
		}

		// id name, type, text and state, or null for a view with nothing to tell (a plain layout).
		static string Describe(View v)
		{
			var id = IdName(v.Id);
			var text = TextOf(v);
			var parts = new List<string> { TypeName(v.GetType()) };
			if (!string.IsNullOrEmpty(text))
				parts.Add(Q(text));
			else if (v is EditText { Hint: not null } e)
				parts.Add($"(hint {Q(e.Hint)})");
			switch (v)
			{
				case CompoundButton c:
					parts.Add(c.Checked ? "[x]" : "[ ]");
					break;
				case ImageView i when id != null:
					// ImageResourceId is this stub's record of the image that was set. Android's
					// ImageView has no way to read back a resource id.
					parts.Add(i.ImageResourceId != 0 ? "@" + IdName(i.ImageResourceId) : "empty");
					break;
				case ProgressBar p:
					parts.Add($"{p.Progress}/{p.Max}");
					break;
				case NumberPicker n:
					var shown = n.GetDisplayedValues();
					parts.Add(shown != null && n.Value - n.MinValue < shown.Length ? $"{Q(shown[n.Value - n.MinValue])} of {string.Join(" ", shown)}" : $"{n.Value} ({n.MinValue}..{n.MaxValue})");
					break;
				case DrawerLayout d:
					parts.Add(d.IsDrawerOpen(GravityCompat.Start) ? "open" : "closed");
					break;
				case AdapterView or RecyclerView:
					parts.Add($"{((ViewGroup)v).ChildCount} rows");
					break;
				case { Background: Android.Graphics.Drawables.ColorDrawable c } when v.GetType() == typeof(View):
					parts.Add(c.Color.ToString());
					break;
			}
			if (!v.Enabled)
				parts.Add("(disabled)");
			var props = Props(v);
			if (props.Length > 0)
				parts.Add(props);
			if (id == null && v.GetType() == typeof(TextView))
				return string.IsNullOrEmpty(text) ? null : Q(text);
			if (id == null && parts.Count == 1 && v is not (Button or EditText or AdapterView or RecyclerView))
				return null;
			return (id != null ? id + " " : "") + string.Join(" ", parts);
		}

		// Simple public properties a view's own (not Android's or MvvmCross's) classes declare; such a view's children
		// are not listed.
		static string Props(View v)
		{
			var list = new List<string>();
			for (var t = v.GetType(); t != null && !IsFramework(t); t = t.BaseType)
				foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (p.GetIndexParameters().Length > 0 || p.GetMethod?.GetBaseDefinition().DeclaringType != t || !IsSimple(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType))
						continue;
					object value;
					try
					{
						value = p.GetValue(v);
					}
					catch (Exception)
					{
						continue;
					}
					if (value != null)
						list.Add(p.Name + "=" + (value is string s ? Q(s) : Convert.ToString(value, CultureInfo.InvariantCulture)));
				}
			return string.Join(" ", list);
		}

		static bool IsFramework(Type t) => t.Namespace is string ns && (ns.StartsWith("Android") || ns.StartsWith("Java") || ns.StartsWith("MvvmCross") || ns.StartsWith("Acr"));

		static bool IsSimple(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(TimeSpan) || t == typeof(Color);

		static string TypeName(Type t) => t.Name.Split('`')[0];

		static string Item(IMenuItem i) => Title(i) + (IdName(i.ItemId) is string id ? $" ({id})" : "") + (i.IsCheckable && i.IsChecked ? " [x]" : "") + (i.IsEnabled ? "" : " (disabled)");

		static string Q(string s) => s == null ? "\"\"" : "\"" + s.Replace("\n", "\\n") + "\"";
	}
}
