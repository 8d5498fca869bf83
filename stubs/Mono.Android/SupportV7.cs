// Stand-in for the Android support v7 (AppCompat, RecyclerView, Toolbar), design (NavigationView) and wearable (WearableListView) libraries, in memory.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using View = Android.Views.View;

namespace Android.Support.V7.App
{
	public class AppCompatActivity : FragmentActivity
	{
		ActionBar _bar;

		public AppCompatActivity()
		{
		}

		protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public ActionBar SupportActionBar => _bar ??= new ActionBar(null, Title);

		// The toolbar shows the title; its navigation button selects the Home item (Android.Resource.Id.Home).
		public void SetSupportActionBar(Toolbar toolbar)
		{
			_bar = new ActionBar(toolbar, Title);
			if (toolbar != null)
				toolbar.NavigationHandler = () => OnMenuItemSelected(0, MenuImpl.Home());
			InvalidateOptionsMenu();
		}

		public void SupportInvalidateOptionsMenu() => InvalidateOptionsMenu();
	}

	public class ActionBar : Java.Lang.Object
	{
		readonly Toolbar _toolbar;
		string _title, _subtitle;

		internal ActionBar(Toolbar toolbar, string title)
		{
			_toolbar = toolbar;
			if (toolbar == null)
				_title = title;
			else
				toolbar.Title ??= title;
		}

		public string Title
		{
			get => _toolbar != null ? _toolbar.Title : _title;
			set
			{
				if (_toolbar != null)
					_toolbar.Title = value;
				else
					_title = value;
			}
		}

		public string Subtitle
		{
			get => _toolbar != null ? _toolbar.Subtitle : _subtitle;
			set
			{
				if (_toolbar != null)
					_toolbar.Subtitle = value;
				else
					_subtitle = value;
			}
		}

		// Whether the up arrow shows.
		public bool DisplayHomeAsUp { get; private set; }

		public bool IsShowing { get; private set; } = true;

		public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUp = showHomeAsUp;

		public void SetHomeButtonEnabled(bool enabled)
		{
		}

		public void Show() => IsShowing = true;

		public void Hide() => IsShowing = false;
	}

	public class AppCompatDialogFragment : DialogFragment
	{
		public AppCompatDialogFragment()
		{
		}

		protected AppCompatDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	// Opens/closes the drawer from the toolbar's navigation button or the Home item while DrawerIndicatorEnabled;
	// otherwise the navigation button raises ToolbarNavigationClick.
	public class ActionBarDrawerToggle : Java.Lang.Object
	{
		readonly DrawerLayout _drawer;

		public ActionBarDrawerToggle(Android.App.Activity activity, DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes) : this(activity, drawerLayout, null, openDrawerContentDescRes, closeDrawerContentDescRes)
		{
		}

		public ActionBarDrawerToggle(Android.App.Activity activity, DrawerLayout drawerLayout, Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
		{
			_drawer = drawerLayout;
			if (toolbar != null)
				toolbar.NavigationHandler = () =>
				{
					if (DrawerIndicatorEnabled)
						Toggle();
					else
						ToolbarNavigationClick?.Invoke(this, EventArgs.Empty);
				};
		}

		public bool DrawerIndicatorEnabled { get; set; } = true;

		public event EventHandler ToolbarNavigationClick;

		public void SyncState()
		{
		}

		public bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item?.ItemId != Android.Resource.Id.Home || !DrawerIndicatorEnabled)
				return false;
			Toggle();
			return true;
		}

		void Toggle()
		{
			if (_drawer.IsDrawerOpen(GravityCompat.Start))
				_drawer.CloseDrawers();
			else
				_drawer.OpenDrawer(GravityCompat.Start);
		}
	}
}

namespace Android.Support.V7.Widget
{
	public class Toolbar : ViewGroup
	{
		IMenu _menu;
		internal Action NavigationHandler;

		public Toolbar(Context context) : base(context)
		{
		}

		public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Title = Content.Res.Resources.Text(attrs.GetAttributeValue(null, "title"));
		}

		public string Title { get; set; }

		public string Subtitle { get; set; }

		// Its own menu (not the activity's options menu); items raise MenuItemClick.
		public IMenu Menu => _menu ??= new MenuImpl(Context, i =>
		{
			var e = new MenuItemClickEventArgs(true, i);
			MenuItemClick?.Invoke(this, e);
			return MenuItemClick != null && e.Handled;
		});

		public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, Menu);

		public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

		public event EventHandler NavigationClick;

		// A tap on the navigation (hamburger / up) button.
		public void PerformNavigationClick()
		{
			if (NavigationClick != null)
				NavigationClick(this, EventArgs.Empty);
			else
				NavigationHandler?.Invoke();
		}

		public class MenuItemClickEventArgs : EventArgs
		{
			public MenuItemClickEventArgs(bool handled, IMenuItem item)
			{
				(Handled, Item) = (handled, item);
			}

			public bool Handled { get; set; }

			public IMenuItem Item { get; }
		}
	}

	// Every item is made at once (OnCreateViewHolder + OnBindViewHolder per position); again on each Notify.
	public class RecyclerView : ViewGroup
	{
		readonly List<OnScrollListener> _scrollListeners = new List<OnScrollListener>();
		Adapter _adapter;
		LayoutManager _layout;

		public RecyclerView(Context context) : base(context)
		{
		}

		public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs)
		{
		}

		protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public Adapter GetAdapter() => _adapter;

		public virtual void SetAdapter(Adapter adapter)
		{
			if (_adapter != null)
				_adapter.Owner = null;
			_adapter = adapter;
			if (adapter != null)
				adapter.Owner = this;
			Populate();
		}

		public LayoutManager GetLayoutManager() => _layout;

		public virtual void SetLayoutManager(LayoutManager layout)
		{
			_layout = layout;
			if (layout != null)
				layout.Owner = this;
		}

		public void AddOnScrollListener(OnScrollListener listener) => _scrollListeners.Add(listener);

		public void RemoveOnScrollListener(OnScrollListener listener) => _scrollListeners.Remove(listener);

		internal void Populate()
		{
			RemoveAllViews();
			for (var i = 0; i < (_adapter?.ItemCount ?? 0); i++)
			{
				var holder = _adapter.OnCreateViewHolder(this, _adapter.GetItemViewType(i));
				holder.AdapterPosition = i;
				_adapter.OnBindViewHolder(holder, i);
				holder.ItemView.Parent?.RemoveView(holder.ItemView);
				AddView(holder.ItemView);
				Bound(holder);
			}
		}

		internal virtual void Bound(ViewHolder holder)
		{
		}

		public abstract class Adapter : Java.Lang.Object
		{
			internal RecyclerView Owner;

			protected Adapter()
			{
			}

			protected Adapter(IntPtr javaReference, JniHandleOwnership transfer)
			{
			}

			public abstract int ItemCount { get; }

			public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

			public abstract void OnBindViewHolder(ViewHolder holder, int position);

			public virtual int GetItemViewType(int position) => 0;

			public virtual long GetItemId(int position) => -1;

			public void NotifyDataSetChanged() => Owner?.Populate();

			public void NotifyItemChanged(int position) => Owner?.Populate();

			public void NotifyItemInserted(int position) => Owner?.Populate();

			public void NotifyItemRemoved(int position) => Owner?.Populate();
		}

		public abstract class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder(View itemView)
			{
				ItemView = itemView;
			}

			protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer)
			{
			}

			public View ItemView { get; }

			public int AdapterPosition { get; internal set; } = -1;

			public int LayoutPosition => AdapterPosition;
		}

		public abstract class LayoutManager : Java.Lang.Object
		{
			internal RecyclerView Owner;

			public int ItemCount => Owner?.GetAdapter()?.ItemCount ?? 0;
		}

		public abstract class OnScrollListener : Java.Lang.Object
		{
			public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy)
			{
			}

			public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState)
			{
			}
		}
	}

	// All items are on screen.
	public class LinearLayoutManager : RecyclerView.LayoutManager
	{
		public LinearLayoutManager(Context context)
		{
		}

		public int FindFirstVisibleItemPosition() => ItemCount > 0 ? 0 : -1;

		public int FindLastVisibleItemPosition() => ItemCount - 1;
	}
}

namespace Android.Support.Design.Widget
{
	// app:headerLayout and app:menu are inflated; header views are children (found by FindViewById).
	public class NavigationView : FrameLayout
	{
		readonly List<View> _headers = new List<View>();
		IOnNavigationItemSelectedListener _listener;
		IMenu _menu;

		public NavigationView(Context context) : base(context)
		{
		}

		public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			var header = attrs.GetAttributeResourceValue(null, "headerLayout", 0);
			if (header != 0)
				InflateHeaderView(header);
			var menu = attrs.GetAttributeResourceValue(null, "menu", 0);
			if (menu != 0)
				InflateMenu(menu);
		}

		// Its items go to the listener's OnNavigationItemSelected.
		public IMenu Menu => _menu ??= new MenuImpl(Context, i => _listener?.OnNavigationItemSelected(i) ?? false);

		public int HeaderCount => _headers.Count;

		public View GetHeaderView(int index) => index < _headers.Count ? _headers[index] : null;

		public View InflateHeaderView(int res)
		{
			var view = LayoutInflater.From(Context).Inflate(res, this, false);
			_headers.Add(view);
			AddView(view);
			return view;
		}

		public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, Menu);

		public void SetNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener) => _listener = listener;

		public interface IOnNavigationItemSelectedListener
		{
			bool OnNavigationItemSelected(IMenuItem menuItem);
		}
	}
}

namespace Android.Support.Wearable.Views
{
	// A tap on an item view raises Click with that item's holder.
	[Register("android.support.wearable.view.WearableListView")]
	public class WearableListView : RecyclerView
	{
		public WearableListView(Context context) : base(context)
		{
		}

		public WearableListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public new event EventHandler<ClickEventArgs> Click;

		internal override void Bound(RecyclerView.ViewHolder holder) => holder.ItemView.Click += (s, e) => Click?.Invoke(this, new ClickEventArgs(holder as ViewHolder));

		public class ClickEventArgs : EventArgs
		{
			public ClickEventArgs(ViewHolder p0)
			{
				P0 = p0;
			}

			public ViewHolder P0 { get; }
		}

		public new class ViewHolder : RecyclerView.ViewHolder
		{
			public ViewHolder(View itemView) : base(itemView)
			{
			}
		}
	}
}
