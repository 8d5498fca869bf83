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

		public ActionBar SupportActionBar => _bar ??= new ActionBar(null, Title);

		// The toolbar shows the title.
		public void SetSupportActionBar(Toolbar toolbar)
		{
			_bar = new ActionBar(toolbar, Title);
			InvalidateOptionsMenu();
		}
	}

	public class ActionBar : Java.Lang.Object
	{
		readonly Toolbar _toolbar;
		string _title;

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

		// Whether the up arrow shows.
		public bool DisplayHomeAsUp { get; private set; }

		public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUp = showHomeAsUp;
	}

	public class AppCompatDialogFragment : DialogFragment
	{
		public AppCompatDialogFragment()
		{
		}
	}

	// Opens/closes the drawer from the Home item while DrawerIndicatorEnabled.
	public class ActionBarDrawerToggle : Java.Lang.Object
	{
		readonly DrawerLayout _drawer;

		/// <summary>
		/// Only the drawer is kept: the activity, toolbar and both description resources are
		/// ignored. The support library instead makes its drawer indicator the toolbar's navigation
		/// button.
		/// </summary>
		public ActionBarDrawerToggle(Android.App.Activity activity, DrawerLayout drawerLayout, Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
		{
			_drawer = drawerLayout;
		}

		public bool DrawerIndicatorEnabled { get; set; } = true;

		// Never raised: the toolbar has no navigation button to tap here.
		public event EventHandler ToolbarNavigationClick { add { } remove { } }

		/// <summary>
		/// This is empty here. In the support library it brings the indicator's state in line with
		/// the drawer's open or closed state.
		/// </summary>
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
		public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Title = Content.Res.Resources.Text(attrs.GetAttributeValue(null, "title"));
		}

		public string Title { get; set; }
	}

	// Every item is made at once (OnCreateViewHolder + OnBindViewHolder per position); again on each Notify.
	public class RecyclerView : ViewGroup
	{
		Adapter _adapter;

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

		/// <summary>
		/// This only records the owner, and items are created whether or not a layout manager is
		/// set. The support library lays out nothing while no layout manager is attached.
		/// </summary>
		public virtual void SetLayoutManager(LayoutManager layout)
		{
			if (layout != null)
				layout.Owner = this;
		}

		internal void Populate()
		{
			RemoveAllViews();
			for (var i = 0; i < (_adapter?.ItemCount ?? 0); i++)
			{
				var holder = _adapter.OnCreateViewHolder(this, _adapter.GetItemViewType(i));
				holder.AdapterPosition = i;
				_adapter.OnBindViewHolder(holder, i);
				// An item view that already has a parent is detached here. The support library
				// instead throws when a newly created holder's view is already attached.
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

			public abstract int ItemCount { get; }

			public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

			public abstract void OnBindViewHolder(ViewHolder holder, int position);

			public virtual int GetItemViewType(int position) => 0;

			public void NotifyDataSetChanged() => Owner?.Populate();
		}

		public abstract class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder(View itemView)
			{
				ItemView = itemView;
			}

			public View ItemView { get; }

			public int AdapterPosition { get; internal set; } = -1;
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
		}
	}

	// All items are on screen.
	public class LinearLayoutManager : RecyclerView.LayoutManager
	{
		public LinearLayoutManager(Context context)
		{
		}

		public int FindFirstVisibleItemPosition() => ItemCount > 0 ? 0 : -1;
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

		/// <summary>
		/// A negative index throws here, while the support library returns null for any index out
		/// of range.
		/// </summary>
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
