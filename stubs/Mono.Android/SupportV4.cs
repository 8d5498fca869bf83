// Stand-in for the Android support library v4 (Android.Support.V4.App/Content/View/Widget): fragments with their lifecycle and back stack, drawer.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
	using View = Android.Views.View;

	public class Fragment : Java.Lang.Object
	{
		// 0 none, 1 created, 2 view created, 3 started, 4 resumed
		internal int State;
		internal Bundle Saved;

		public Fragment()
		{
		}

		public FragmentActivity Activity { get; internal set; }

		public Context Context => Activity;

		/// <summary>
		/// When detached this falls back to the application's resources; the support library's
		/// Fragment throws IllegalStateException there instead.
		/// </summary>
		public Resources Resources => (Activity ?? Android.App.Application.Context).Resources;

		public FragmentManager FragmentManager { get; internal set; }

		public View View { get; internal set; }

		public Bundle Arguments { get; set; }

		public string Tag { get; internal set; }

		// The container view id (0 for none).
		public int Id { get; internal set; }

		public bool IsAdded { get; internal set; }

		public bool IsHidden { get; internal set; }

		public bool IsVisible => IsAdded && !IsHidden && View != null;

		public bool HasOptionsMenu { get; private set; }

		public void SetHasOptionsMenu(bool hasMenu)
		{
			HasOptionsMenu = hasMenu;
			if (IsAdded)
				Activity?.InvalidateOptionsMenu();
		}

		// The result comes back to this fragment's OnActivityResult.
		public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityFromFragment(this, intent, requestCode);

		public virtual void OnAttach(Context context)
		{
		}

		public virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

		public virtual void OnViewCreated(View view, Bundle savedInstanceState)
		{
		}

		public virtual void OnActivityCreated(Bundle savedInstanceState)
		{
		}

		public virtual void OnStart()
		{
		}

		public virtual void OnResume()
		{
		}

		public virtual void OnPause()
		{
		}

		public virtual void OnStop()
		{
		}

		public virtual void OnDestroyView()
		{
		}

		public virtual void OnDestroy()
		{
		}

		public virtual void OnDetach()
		{
		}

		public virtual void OnSaveInstanceState(Bundle outState)
		{
		}

		public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
		}

		public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
		}

		public virtual void OnPrepareOptionsMenu(IMenu menu)
		{
		}

		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

		internal virtual View CreateView(LayoutInflater inflater, ViewGroup container, Bundle saved) => OnCreateView(inflater, container, saved);

		internal virtual void Started()
		{
		}

		internal virtual void DestroyingView()
		{
		}
	}

	// Shown as a dialog: OnCreateDialog when its view is made, shown on start, dismissed with its view.
	public class DialogFragment : Fragment
	{
		bool _viewDestroyed, _dismissed;

		public DialogFragment()
		{
		}

		public Dialog Dialog { get; private set; }

		public bool Cancelable { get; set; } = true;

		public bool ShowsDialog { get; set; } = true;

		public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

		public virtual void OnCancel(IDialogInterface dialog)
		{
		}

		public virtual void OnDismiss(IDialogInterface dialog)
		{
			if (!_viewDestroyed)
				Dismiss();
		}

		public void Show(FragmentManager manager, string tag)
		{
			_dismissed = false;
			manager.BeginTransaction().Add(this, tag).Commit();
		}

		public virtual void Dismiss()
		{
			if (_dismissed)
				return;
			_dismissed = true;
			Dialog?.Dismiss();
			FragmentManager?.BeginTransaction().Remove(this).Commit();
		}

		internal override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle saved)
		{
			if (!ShowsDialog)
				return base.CreateView(inflater, container, saved);
			_viewDestroyed = false;
			var d = Dialog = OnCreateDialog(saved);
			var view = OnCreateView(inflater, null, saved);
			if (view != null)
				d.SetContentView(view);
			d.SetCancelable(Cancelable);
			d.CancelEvent += (s, e) => OnCancel(d);
			d.DismissEvent += (s, e) => OnDismiss(d);
			return view;
		}

		internal override void Started() => Dialog?.Show();

		internal override void DestroyingView()
		{
			_viewDestroyed = true;
			Dialog?.Dismiss();
			Dialog = null;
		}
	}

	public class FragmentActivity : Activity
	{
		const string FragmentsKey = "android:support:fragments";
		readonly Dictionary<int, Fragment> _requests = new Dictionary<int, Fragment>();
		FragmentManager _fm;
		int _who;

		public FragmentActivity()
		{
		}

		public FragmentManager SupportFragmentManager => _fm ??= new FragmentManager(this);

		// Fragments saved in the bundle are recreated here (OnCreate with their saved state).
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			if (savedInstanceState?.GetBundle(FragmentsKey) is Bundle state)
				SupportFragmentManager.Restore(state);
			_fm?.MoveState(1);
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			if (_fm != null)
				outState.PutBundle(FragmentsKey, _fm.Save());
		}

		internal override void DispatchFragments(int state) => _fm?.MoveState(state);

		// Pops the fragment back stack first.
		public override void OnBackPressed()
		{
			if (_fm == null || !_fm.PopBackStackImmediate())
				base.OnBackPressed();
		}

		public override bool OnMenuItemSelected(int featureId, IMenuItem item) => base.OnMenuItemSelected(featureId, item) || (_fm?.MenuFragments().Any(f => f.OnOptionsItemSelected(item)) ?? false);

		internal override void CreateFragmentMenus(IMenu menu)
		{
			foreach (var f in _fm?.MenuFragments() ?? Enumerable.Empty<Fragment>())
			{
				f.OnCreateOptionsMenu(menu, MenuInflater);
				f.OnPrepareOptionsMenu(menu);
			}
		}

		internal void StartActivityFromFragment(Fragment fragment, Intent intent, int requestCode)
		{
			if (requestCode < 0)
			{
				StartActivity(intent);
				return;
			}
			_requests[++_who] = fragment;
			// Request codes wider than 16 bits are masked without warning here; the support
			// library throws IllegalArgumentException for them.
			StartActivityForResult(intent, (_who << 16) | (requestCode & 0xffff));
		}

		// A result for a fragment's request goes to that fragment.
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			if (_requests.Remove(requestCode >> 16, out var f))
				f.OnActivityResult(requestCode & 0xffff, (int)resultCode, data);
			else
				base.OnActivityResult(requestCode, resultCode, data);
		}
	}

	// Transactions run at Commit (queued while another runs); fragments follow the activity's state.
	public class FragmentManager : Java.Lang.Object
	{
		public const int PopBackStackInclusive = 1;
		readonly FragmentActivity _host;
		readonly List<Fragment> _active = new List<Fragment>();
		readonly List<Fragment> _added = new List<Fragment>();
		readonly List<Entry> _stack = new List<Entry>();
		readonly Queue<FragmentTransaction> _pending = new Queue<FragmentTransaction>();
		int _state;
		bool _busy;
		List<Fragment> _readded;

		// A manager first used late starts at its activity's current state.
		internal FragmentManager(FragmentActivity host)
		{
			_host = host;
			_state = Math.Max(host.State, 0);
		}

		public interface IBackStackEntry
		{
			string Name { get; }
		}

		// Cmd: 1 add, 2 remove.
		sealed class Entry : Java.Lang.Object, IBackStackEntry
		{
			public string Name { get; set; }
			public List<(int Cmd, Fragment F)> Ops = new List<(int, Fragment)>();
		}

		public event EventHandler BackStackChanged;

		public int BackStackEntryCount => _stack.Count;

		public IBackStackEntry GetBackStackEntryAt(int index) => _stack[index];

		public IList<Fragment> Fragments => _added.ToList();

		public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.Id == id) ?? _active.LastOrDefault(f => f.Id == id);

		public Fragment FindFragmentByTag(string tag) => tag == null ? null : _added.LastOrDefault(f => f.Tag == tag) ?? _active.LastOrDefault(f => f.Tag == tag);

		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

		public bool PopBackStackImmediate() => Pop(_stack.Count - 1);

		// Pops the entries above the last one named name (and it too with PopBackStackInclusive); name null: the top, or all.
		public bool PopBackStackImmediate(string name, int flags)
		{
			var inclusive = (flags & PopBackStackInclusive) != 0;
			var index = name == null ? (inclusive ? 0 : _stack.Count - 1) : _stack.FindLastIndex(e => e.Name == name);
			return index >= 0 && Pop(name != null && !inclusive ? index + 1 : index);
		}

		bool Pop(int index)
		{
			if (index < 0 || index >= _stack.Count)
				return false;
			var removed = new List<Fragment>();
			_readded = new List<Fragment>();
			while (_stack.Count > index)
			{
				var e = _stack[_stack.Count - 1];
				_stack.RemoveAt(_stack.Count - 1);
				for (var i = e.Ops.Count - 1; i >= 0; i--)
					Run(e.Ops[i].Cmd % 2 == 1 ? e.Ops[i].Cmd + 1 : e.Ops[i].Cmd - 1, e.Ops[i].F, removed);
			}
			// As Android, a pop of several entries brings up only the fragments added once all are popped.
			var readded = _readded;
			_readded = null;
			foreach (var f in readded.Where(_added.Contains))
				Move(f, _state);
			Settle(removed);
			BackStackChanged?.Invoke(this, EventArgs.Empty);
			return true;
		}

		internal int Commit(FragmentTransaction t)
		{
			// The transaction runs before Commit returns, where the support library only schedules
			// it on the main thread; nor is there the library's IllegalStateException for a commit
			// after the activity's state was saved.
			_pending.Enqueue(t);
			if (_busy)
				return -1;
			_busy = true;
			try
			{
				while (_pending.Count > 0)
					Execute(_pending.Dequeue());
			}
			finally
			{
				_busy = false;
			}
			return t.AddToStack ? _stack.Count - 1 : -1;
		}

		void Execute(FragmentTransaction t)
		{
			var entry = new Entry { Name = t.StackName };
			if (t.AddToStack)
				_stack.Add(entry);
			var removed = new List<Fragment>();
			foreach (var (cmd, container, f, tag) in t.Ops)
			{
				if (cmd == 0)
					foreach (var old in _added.Where(x => x.Id == container && x != f).ToList())
					{
						entry.Ops.Add((2, old));
						Run(2, old, removed);
					}
				if (cmd <= 1)
				{
					f.Id = container;
					f.Tag = tag ?? f.Tag;
				}
				var c = Math.Max(cmd, 1);
				entry.Ops.Add((c, f));
				Run(c, f, removed);
			}
			Settle(removed);
			if (t.AddToStack)
				BackStackChanged?.Invoke(this, EventArgs.Empty);
		}

		void Run(int cmd, Fragment f, List<Fragment> removed)
		{
			if (cmd == 1 && !_added.Contains(f))
			{
				if (!_active.Contains(f))
					_active.Add(f);
				_added.Add(f);
				f.IsAdded = true;
				removed.Remove(f);
				if (_readded != null)
					_readded.Add(f);
				else
					Move(f, _state);
			}
			else if (cmd == 2 && _added.Remove(f))
			{
				f.IsAdded = false;
				removed.Add(f);
				Move(f, Math.Min(_state, 1));
			}
		}

		// A removed fragment no back stack entry refers to is destroyed.
		void Settle(List<Fragment> removed)
		{
			foreach (var f in removed.Where(f => !_stack.Any(e => e.Ops.Any(o => o.F == f))))
			{
				Move(f, 0);
				_active.Remove(f);
			}
			_host.InvalidateOptionsMenu();
		}

		internal IEnumerable<Fragment> MenuFragments() => _added.Where(f => f.HasOptionsMenu && !f.IsHidden).ToList();

		internal void MoveState(int state)
		{
			_state = state;
			foreach (var f in _active.ToList())
				Move(f, _added.Contains(f) ? state : Math.Min(state, 1));
		}

		void Move(Fragment f, int target)
		{
			while (f.State < target)
			{
				if (f.State == 0)
				{
					(f.Activity, f.FragmentManager) = (_host, this);
					f.OnAttach(_host);
					f.OnCreate(f.Saved);
				}
				else if (f.State == 1)
				{
					var container = f.Id != 0 ? _host.FindViewById<ViewGroup>(f.Id) : null;
					f.View = f.CreateView(LayoutInflater.From(_host), container, f.Saved);
					if (f.View != null)
					{
						if (container != null)
						{
							f.View.Parent?.RemoveView(f.View);
							container.AddView(f.View);
						}
						if (f.IsHidden)
							f.View.Visibility = ViewStates.Gone;
						f.OnViewCreated(f.View, f.Saved);
					}
					f.OnActivityCreated(f.Saved);
				}
				else if (f.State == 2)
				{
					f.OnStart();
					f.Started();
				}
				else
				{
					f.OnResume();
					f.Saved = null;
				}
				f.State++;
			}
			while (f.State > target)
			{
				if (f.State == 4)
					f.OnPause();
				else if (f.State == 3)
					f.OnStop();
				else if (f.State == 2)
				{
					f.OnDestroyView();
					f.DestroyingView();
					f.View?.Parent?.RemoveView(f.View);
					f.View = null;
				}
				else
				{
					f.OnDestroy();
					f.OnDetach();
					f.Activity = null;
				}
				f.State--;
			}
		}

		internal Bundle Save()
		{
			var b = new Bundle();
			b.PutInt("n", _active.Count);
			for (var i = 0; i < _active.Count; i++)
			{
				var f = _active[i];
				var s = new Bundle();
				f.OnSaveInstanceState(s);
				b.PutString("t" + i, f.GetType().AssemblyQualifiedName);
				b.PutString("g" + i, f.Tag);
				b.PutInt("c" + i, f.Id);
				b.PutBundle("a" + i, f.Arguments);
				b.PutBundle("s" + i, s);
				b.PutBoolean("h" + i, f.IsHidden);
				b.PutBoolean("d" + i, f.IsAdded);
			}
			b.PutInt("bn", _stack.Count);
			for (var j = 0; j < _stack.Count; j++)
			{
				b.PutString("bm" + j, _stack[j].Name);
				b.PutString("bo" + j, string.Join(",", _stack[j].Ops.Select(o => o.Cmd + ":" + _active.IndexOf(o.F))));
			}
			return b;
		}

		internal void Restore(Bundle b)
		{
			for (var i = 0; i < b.GetInt("n"); i++)
			{
				var f = (Fragment)Activator.CreateInstance(Type.GetType(b.GetString("t" + i), true));
				(f.Tag, f.Id, f.Arguments, f.Saved, f.IsHidden, f.IsAdded) = (b.GetString("g" + i), b.GetInt("c" + i), b.GetBundle("a" + i), b.GetBundle("s" + i), b.GetBoolean("h" + i), b.GetBoolean("d" + i));
				_active.Add(f);
				if (f.IsAdded)
					_added.Add(f);
			}
			for (var j = 0; j < b.GetInt("bn"); j++)
			{
				var e = new Entry { Name = b.GetString("bm" + j) };
				foreach (var op in b.GetString("bo" + j).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split(':')))
					e.Ops.Add((int.Parse(op[0]), _active[int.Parse(op[1])]));
				_stack.Add(e);
			}
		}
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager _fm;
		// Cmd: 0 replace, 1 add, 2 remove.
		internal readonly List<(int Cmd, int Container, Fragment F, string Tag)> Ops = new List<(int, int, Fragment, string)>();
		internal bool AddToStack;
		internal string StackName;

		internal FragmentTransaction(FragmentManager fm)
		{
			_fm = fm;
		}

		FragmentTransaction Op(int cmd, int container, Fragment fragment, string tag)
		{
			Ops.Add((cmd, container, fragment, tag));
			return this;
		}

		public FragmentTransaction Add(Fragment fragment, string tag) => Op(1, 0, fragment, tag);

		public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op(0, containerViewId, fragment, tag);

		public FragmentTransaction Remove(Fragment fragment) => Op(2, fragment.Id, fragment, null);

		public FragmentTransaction AddToBackStack(string name)
		{
			AddToStack = true;
			StackName = name;
			return this;
		}

		/// <summary>
		/// All four animations are ignored, so nothing is animated, unlike the support library,
		/// which plays them on enter, exit and pop.
		/// </summary>
		public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;

		public int Commit() => _fm.Commit(this);
	}
}

namespace Android.Support.V4.Content
{
	public class ContextCompat : Java.Lang.Object
	{
		public static int GetColor(Context context, int id) => context.Resources.GetColor(id).ToArgb();
	}
}

namespace Android.Support.V4.View
{
	public static class GravityCompat
	{
		public const int Start = 8388611;
	}
}

namespace Android.Support.V4.Widget
{
	// One drawer, open or closed.
	public class DrawerLayout : ViewGroup
	{
		bool _open;

		public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler DrawerOpened;

		public event EventHandler DrawerClosed;

		/// <summary>
		/// Gravity is ignored and there is a single drawer; the real DrawerLayout keeps a drawer
		/// per edge, looks it up by gravity and throws in OpenDrawer when none matches.
		/// </summary>
		public bool IsDrawerOpen(int gravity) => _open;

		public void OpenDrawer(int gravity) => Set(true);

		public void CloseDrawers() => Set(false);

		void Set(bool open)
		{
			if (_open == open)
				return;
			// The events fire at once, whereas the real DrawerLayout raises them when the slide
			// has settled.
			_open = open;
			(open ? DrawerOpened : DrawerClosed)?.Invoke(this, EventArgs.Empty);
		}
	}
}
