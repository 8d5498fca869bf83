// Stand-in for Mono.Android's Android.Views inflaters, menus and action modes: layouts and menus read from the registered XML files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Res = Android.Content.Res.Resources;

namespace Android.Views
{
	public class LayoutInflater : Java.Lang.Object
	{
		static readonly object Lock = new object();
		static Dictionary<string, Type> _types;
		static int _assemblies;

		// Called for every view made from a layout element, after its construction (attributes applied) and before
		// its children are inflated or it is added to its parent. Null by default.
		public static Action<View, IAttributeSet> ViewInflated;

		LayoutInflater(Context context)
		{
			Context = context;
		}

		public Context Context { get; }

		public static LayoutInflater From(Context context) => new LayoutInflater(context);

		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var e = Load(resource);
			if (e.Name.LocalName == "merge")
			{
				if (root == null || !attachToRoot)
					throw new InflateException("<merge /> can be used only with a root ViewGroup and attachToRoot=true");
				AddChildren(e, root);
				return root;
			}
			var view = Create(e);
			// When attachToRoot is false, root is ignored. Android uses it to give the returned
			// view layout parameters.
			if (root == null || !attachToRoot)
				return view;
			root.AddView(view);
			return root;
		}

		static XElement Load(int resource)
		{
			var file = ResourceIdManager.FindFile(resource);
			ResourceIdManager.TryGetName(resource, out var kind, out var name);
			return file != null ? XDocument.Load(file).Root : throw new InflateException($"no file for resource {kind}/{name} (0x{resource:x})");
		}

		void AddChildren(XElement e, ViewGroup parent)
		{
			foreach (var c in e.Elements())
			{
				// requestFocus is dropped, whereas Android gives focus to the enclosing view.
				if (c.Name.LocalName == "requestFocus")
					continue;
				if (c.Name.LocalName != "include")
				{
					parent.AddView(Create(c));
					continue;
				}
				var inc = Load(ResourceIdManager.ResolveReference((string)c.Attribute("layout")));
				if (inc.Name.LocalName == "merge")
				{
					AddChildren(inc, parent);
					continue;
				}
				var view = Create(inc);
				// Only id and visibility on the include tag override the included root. Android
				// also applies layout_ attributes set there.
				var over = new XmlAttributeSet(c);
				if (over.GetAttributeValue(View.Ns, "id") is string id)
					view.Id = ResourceIdManager.ResolveReference(id);
				if (over.GetAttributeValue(View.Ns, "visibility") is string v)
					view.Visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
				parent.AddView(view);
			}
		}

		// Tags: Android widgets by simple name, fully qualified names, [Register] names, or a view type's simple name;
		// an unknown tag becomes a FrameLayout (with children) or a plain View.
		View Create(XElement e)
		{
			var tag = e.Name.LocalName;
			var attrs = new XmlAttributeSet(e);
			// An unknown tag falls back to a FrameLayout or a plain View here. Android throws
			// InflateException for a tag that has no matching class.
			var type = FindType(tag) ?? (e.HasElements ? typeof(FrameLayout) : typeof(View));
			View view;
			try
			{
				var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
				if (ctor != null)
					view = (View)ctor.Invoke(new object[] { Context, attrs });
				else
				{
					view = (View)Activator.CreateInstance(type, Context);
					view.InitAttrs(attrs);
				}
			}
			catch (Exception x) when (x is not InflateException)
			{
				var inner = x is TargetInvocationException t ? t.InnerException : x;
				throw new InflateException($"<{tag}>: {inner.Message}", inner);
			}
			ViewInflated?.Invoke(view, attrs);
			if (view is ViewGroup g)
				AddChildren(e, g);
			return view;
		}

		static Type FindType(string tag)
		{
			lock (Lock)
			{
				var simple = "." + tag.Substring(tag.LastIndexOf('.') + 1);
				for (var pass = 0; pass < 2; pass++)
				{
					var asms = AppDomain.CurrentDomain.GetAssemblies();
					if (_types == null || asms.Length != _assemblies)
						Index(asms);
					if (_types.TryGetValue(tag, out var t) || _types.TryGetValue(simple, out t))
						return t;
					// not found: load the assemblies the loaded ones reference, once more
					foreach (var name in asms.SelectMany(a => a.GetReferencedAssemblies()).ToList())
						try
						{
							AppDomain.CurrentDomain.Load(name);
						}
						catch
						{
						}
				}
				return null;
			}
		}

		static void Index(Assembly[] asms)
		{
			_assemblies = asms.Length;
			_types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
			foreach (var asm in asms.OrderBy(a => a == typeof(View).Assembly ? 0 : 1))
			{
				Type[] types;
				try
				{
					types = asm.GetTypes();
				}
				catch (ReflectionTypeLoadException x)
				{
					types = x.Types.Where(t => t != null).ToArray();
				}
				foreach (var t in types)
					if (typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters)
					{
						if (t.GetCustomAttribute<RegisterAttribute>(false)?.Name is string r)
							_types.TryAdd(r, t);
						_types.TryAdd(t.FullName.Replace('+', '.'), t);
						_types.TryAdd("." + t.Name, t);
					}
			}
		}
	}

	public class MenuInflater : Java.Lang.Object
	{
		public MenuInflater(Context context)
		{
		}

		// <menu><item android:id android:title android:orderInCategory .../><group>...</group></menu>
		public void Inflate(int menuRes, IMenu menu)
		{
			var file = ResourceIdManager.FindFile(menuRes) ?? throw new InflateException($"no menu file for 0x{menuRes:x}");
			foreach (var e in XDocument.Load(file).Root.Elements())
				if (e.Name.LocalName == "group")
					foreach (var i in e.Elements())
						Item(i, ResourceIdManager.ResolveReference(A(e, "id")), menu);
				else
					Item(e, 0, menu);
		}

		static string A(XElement e, string name) => e.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;

		/// <summary>
		/// Only id, title, orderInCategory, checkable, checked, visible and enabled are read. Icon,
		/// showAsAction and group attributes such as checkableBehavior are ignored.
		/// </summary>
		static void Item(XElement e, int group, IMenu menu)
		{
			var item = menu.Add(group, ResourceIdManager.ResolveReference(A(e, "id")), int.TryParse(A(e, "orderInCategory"), out var o) ? o : 0, Res.Text(A(e, "title")));
			item.SetCheckable(A(e, "checkable") == "true");
			item.SetChecked(A(e, "checked") == "true");
			item.SetVisible(A(e, "visible") != "false");
			item.SetEnabled(A(e, "enabled") != "false");
		}
	}

	[Flags]
	public enum ShowAsAction
	{
		Never = 0,
		IfRoom = 1,
	}

	public enum MenuPerformFlags
	{
		None = 0,
	}

	public interface IMenu
	{
		IMenuItem Add(int groupId, int itemId, int order, string title);
		IMenuItem FindItem(int id);
		IMenuItem GetItem(int index);
		int Size();
		// Acts on the item as a tap on it would (the owner's handler: activity, action mode, navigation view).
		bool PerformIdentifierAction(int id, MenuPerformFlags flags);
	}

	public interface IMenuItem
	{
		int ItemId { get; }
		int Order { get; }
		Java.Lang.ICharSequence TitleFormatted { get; }
		bool IsCheckable { get; }
		bool IsChecked { get; }
		bool IsVisible { get; }
		bool IsEnabled { get; }
		IMenuItem SetTitle(string title);
		IMenuItem SetIcon(int iconRes);
		IMenuItem SetCheckable(bool checkable);
		IMenuItem SetChecked(bool check);
		IMenuItem SetVisible(bool visible);
		IMenuItem SetEnabled(bool enabled);
		void SetShowAsAction(ShowAsAction actionEnum);
	}

	sealed class MenuImpl : Java.Lang.Object, IMenu
	{
		readonly List<IMenuItem> _items = new List<IMenuItem>();
		readonly Func<IMenuItem, bool> _onSelected;

		public MenuImpl(Context context, Func<IMenuItem, bool> onSelected)
		{
			_onSelected = onSelected;
		}

		public IMenuItem Add(int groupId, int itemId, int order, string title)
		{
			var item = new Item(itemId, order, title);
			var i = _items.FindIndex(x => x.Order > order);
			_items.Insert(i < 0 ? _items.Count : i, item);
			return item;
		}

		public IMenuItem FindItem(int id) => _items.FirstOrDefault(x => x.ItemId == id);

		public IMenuItem GetItem(int index) => _items[index];

		public int Size() => _items.Count;

		public bool PerformIdentifierAction(int id, MenuPerformFlags flags) => FindItem(id) is IMenuItem item && item.IsEnabled && _onSelected(item);

		sealed class Item : Java.Lang.Object, IMenuItem
		{
			string _title;

			public Item(int itemId, int order, string title)
			{
				(ItemId, Order, _title) = (itemId, order, title);
			}

			public int ItemId { get; }

			public int Order { get; }

			public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.String(_title);

			public bool IsCheckable { get; private set; }

			public bool IsChecked { get; private set; }

			public bool IsVisible { get; private set; } = true;

			public bool IsEnabled { get; private set; } = true;

			IMenuItem Set(Action a)
			{
				a();
				return this;
			}

			public IMenuItem SetTitle(string title) => Set(() => _title = title);

			/// <summary>
			/// The icon is not stored, unlike Android, which keeps it on the item.
			/// </summary>
			public IMenuItem SetIcon(int iconRes) => this;

			public IMenuItem SetCheckable(bool checkable) => Set(() => IsCheckable = checkable);

			public IMenuItem SetChecked(bool check) => Set(() => IsChecked = check);

			public IMenuItem SetVisible(bool visible) => Set(() => IsVisible = visible);

			public IMenuItem SetEnabled(bool enabled) => Set(() => IsEnabled = enabled);

			/// <summary>
			/// The value is discarded, whereas Android records it for the action bar.
			/// </summary>
			public void SetShowAsAction(ShowAsAction actionEnum)
			{
			}

			public override string ToString() => _title;
		}
	}

	// A contextual action bar: its Menu's items go to the callback's OnActionItemClicked.
	public class ActionMode : Java.Lang.Object
	{
		readonly Activity _activity;
		readonly ICallback _callback;
		bool _finished;

		internal ActionMode(Activity activity, ICallback callback)
		{
			_activity = activity;
			_callback = callback;
			Menu = new MenuImpl(activity, i => _callback.OnActionItemClicked(this, i));
		}

		public IMenu Menu { get; }

		public MenuInflater MenuInflater => new MenuInflater(_activity);

		public string Title { get; set; }

		public void Finish()
		{
			if (_finished)
				return;
			_finished = true;
			if (_activity.CurrentActionMode == this)
				_activity.CurrentActionMode = null;
			_callback.OnDestroyActionMode(this);
		}

		public interface ICallback
		{
			bool OnActionItemClicked(ActionMode mode, IMenuItem item);
			bool OnCreateActionMode(ActionMode mode, IMenu menu);
			void OnDestroyActionMode(ActionMode mode);
			bool OnPrepareActionMode(ActionMode mode, IMenu menu);
		}
	}
}

namespace Android.Views.InputMethods
{
	// There is no soft keyboard; the calls succeed.
	public class InputMethodManager : Java.Lang.Object
	{
		internal static readonly InputMethodManager Instance = new InputMethodManager();
	}
}
