// Stand-in for Mono.Android's Android.App activities and application: in-memory lifecycle, a pluggable launcher and a UI-thread post hook.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		Ok = -1,
	}

	/// <summary>
	/// Carries only five of the properties of Mono.Android's ActivityAttribute. Settings such as
	/// ConfigurationChanges or ScreenOrientation are absent, so they can't be declared here.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public string Name { get; set; }
	}

	public class Application : Context
	{
		static Context _context;

		public Application()
		{
		}

		/// <summary>
		/// Settable in this stub and, while unset, built on first read as a new Application.
		/// Mono.Android's Application.Context is read-only and gives the running app's context.
		/// </summary>
		public static Context Context
		{
			get => _context ??= new Application();
			set => _context = value;
		}

		// The UI thread's context: Handler.Post, View.Post and Activity.RunOnUiThread post through it; null runs inline.
		public static SynchronizationContext SynchronizationContext { get; set; }

		public static IActivityLauncher ActivityLauncher { get; set; } = new DefaultActivityLauncher();

		// The top activity, kept by the launcher.
		public static Activity CurrentActivity { get; set; }

		// Each app (assembly) is its own application, named by its package, as apps run in their own processes.
		static readonly Dictionary<string, Application> Apps = new Dictionary<string, Application>();
		string _package;

		public override string PackageName => _package ?? base.PackageName;

		// An application is its own application context (so its package names the app).
		public override Context ApplicationContext => this;

		internal static Application Of(Type activityType)
		{
			var name = activityType.Assembly.GetName().Name.ToLowerInvariant();
			lock (Apps)
			{
				if (!Apps.TryGetValue(name, out var app))
					Apps[name] = app = new Application { _package = name };
				return app;
			}
		}

		internal static void Post(Action action)
		{
			var c = SynchronizationContext;
			if (c != null)
				c.Post(_ => action(), null);
			else
				action();
		}
	}

	public interface IActivityLauncher
	{
		// requestCode -1 for StartActivity; an intent without ActivityType is an outside (implicit) one.
		void LaunchActivity(Context from, Intent intent, int requestCode);
		void FinishActivity(Activity activity);
	}

	// Creates activities with their parameterless ctor and keeps them in a stack; results go back to the caller on Finish.
	public class DefaultActivityLauncher : IActivityLauncher
	{
		public List<Activity> Stack { get; } = new List<Activity>();

		// Implicit intents (pickers, choosers) waiting for the host to answer through DeliverResult.
		public List<(Context From, Intent Intent, int RequestCode)> ExternalRequests { get; } = new List<(Context, Intent, int)>();

		public Activity Top => Stack.LastOrDefault();

		public virtual void LaunchActivity(Context from, Intent intent, int requestCode)
		{
			// On Android the system would start another app's activity and pause and stop the
			// caller, or throw ActivityNotFoundException when nothing matches. Here the request is
			// only recorded, and the caller stays resumed.
			if (intent.ActivityType == null)
			{
				ExternalRequests.Add((from, intent, requestCode));
				return;
			}
			var prev = Top;
			var a = (Activity)Activator.CreateInstance(intent.ActivityType);
			a.Intent = intent;
			a.Caller = from as Activity;
			a.RequestCode = requestCode;
			prev?.MoveTo(2);
			Stack.Add(a);
			Application.CurrentActivity = a;
			a.MoveTo(3);
			if (a.IsFinishing)
				a.MoveTo(-1);
			else
				prev?.MoveTo(1);
		}

		public virtual void FinishActivity(Activity a)
		{
			if (a.IsFinishing)
				return;
			a.IsFinishing = true;
			var wasTop = a == Top;
			a.MoveTo(2);
			Stack.Remove(a);
			var top = Top;
			Application.CurrentActivity = top;
			if (wasTop)
				top?.MoveTo(2);
			if (a.RequestCode >= 0)
				a.Caller?.DispatchResult(a.RequestCode, a.ResultCode, a.ResultData);
			if (wasTop)
				top?.MoveTo(3);
			a.MoveTo(-1);
		}

		public void DeliverResult(Activity caller, int requestCode, Result resultCode, Intent data) => caller.DispatchResult(requestCode, resultCode, data);

		// As Android does on a configuration change: save, destroy, a new instance created from the saved bundle.
		public virtual void Recreate(Activity a)
		{
			var i = Stack.IndexOf(a);
			if (i < 0)
				return;
			var state = a.State;
			a.MoveTo(2);
			var saved = new Bundle();
			a.SaveState(saved);
			a.MoveTo(-1);
			var n = (Activity)Activator.CreateInstance(a.GetType());
			n.Intent = a.Intent;
			n.Caller = a.Caller;
			n.RequestCode = a.RequestCode;
			n.Saved = saved;
			Stack[i] = n;
			if (Application.CurrentActivity == a)
				Application.CurrentActivity = n;
			n.MoveTo(state);
		}
	}

	public class Activity : Context
	{
		// 0 new, 1 created, 2 started, 3 resumed, -1 destroyed
		internal int State;
		internal Bundle Saved;
		internal Activity Caller;
		internal int RequestCode = -1;
		internal Result ResultCode;
		internal Intent ResultData;
		bool _stopped;
		FrameLayout _content;
		IMenu _menu;
		FragmentManager _fm;
		string _title;

		public Activity()
		{
		}

		public Intent Intent { get; set; }

		/// <summary>
		/// Reads the shared static Application.Context, while ApplicationContext is a separate
		/// Application per assembly, so the two can be different objects. On Android both give the
		/// activity's own application.
		/// </summary>
		public Application Application => (Application)Application.Context;

		public override Context ApplicationContext => Application.Of(GetType());

		public override string PackageName => ApplicationContext.PackageName;

		public bool IsFinishing { get; internal set; }

		public ActionMode CurrentActionMode { get; internal set; }

		public string Title
		{
			get => _title ??= Content.Res.Resources.Text(GetType().GetCustomAttribute<ActivityAttribute>()?.Label);
			set => _title = value;
		}

		public FragmentManager FragmentManager => _fm ??= new FragmentManager(this);

		public LayoutInflater LayoutInflater => LayoutInflater.From(this);

		public MenuInflater MenuInflater => new MenuInflater(this);

		// The content root, found as FindViewById(Android.Resource.Id.Content).
		FrameLayout Root => _content ??= new FrameLayout(this) { Id = Android.Resource.Id.Content };

		public virtual void SetContentView(int layoutResID)
		{
			Root.RemoveAllViews();
			LayoutInflater.Inflate(layoutResID, Root, true);
		}

		public virtual void SetContentView(View view)
		{
			Root.RemoveAllViews();
			Root.AddView(view);
		}

		public View FindViewById(int id) => Root.FindViewById(id);

		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnRestart()
		{
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnRestoreInstanceState(Bundle savedInstanceState)
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		protected virtual void OnStop()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		protected virtual void OnSaveInstanceState(Bundle outState)
		{
		}

		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}

		public virtual void OnBackPressed() => Finish();

		public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

		public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

		public virtual bool OnMenuItemSelected(int featureId, IMenuItem item) => OnOptionsItemSelected(item);

		// The options menu as last built (rebuilt on invalidation while resumed); its items act through OnMenuItemSelected.
		public IMenu OptionsMenu => _menu ?? BuildMenu();

		public virtual void InvalidateOptionsMenu()
		{
			_menu = null;
			if (State == 3)
				BuildMenu();
		}

		IMenu BuildMenu()
		{
			var m = new MenuImpl(this, i => OnMenuItemSelected(0, i));
			_menu = m;
			OnCreateOptionsMenu(m);
			CreateFragmentMenus(m);
			OnPrepareOptionsMenu(m);
			return m;
		}

		internal virtual void CreateFragmentMenus(IMenu menu)
		{
		}

		public virtual ActionMode StartActionMode(ActionMode.ICallback callback)
		{
			CurrentActionMode?.Finish();
			var mode = new ActionMode(this, callback);
			if (!callback.OnCreateActionMode(mode, mode.Menu))
				return null;
			callback.OnPrepareActionMode(mode, mode.Menu);
			return CurrentActionMode = mode;
		}

		// Inline on the UI thread (or when no context is set), else posted to it.
		public void RunOnUiThread(Action action)
		{
			var c = Application.SynchronizationContext;
			if (c == null || SynchronizationContext.Current == c)
				action();
			else
				Application.Post(action);
		}

		public void SetResult(Result resultCode, Intent data)
		{
			ResultCode = resultCode;
			ResultData = data;
		}

		public virtual void Finish() => Application.ActivityLauncher.FinishActivity(this);

		public void StartActivityForResult(Intent intent, int requestCode) => Application.ActivityLauncher.LaunchActivity(this, intent, requestCode);

		internal void DispatchResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

		internal void SaveState(Bundle outState) => OnSaveInstanceState(outState);

		// Support fragments follow: 1 created, 2 view created (stopped), 3 started, 4 resumed, 0 destroyed.
		internal virtual void DispatchFragments(int state)
		{
		}

		internal void MoveTo(int target)
		{
			while (State >= 0 && State < target && !IsFinishing)
			{
				if (State == 0)
				{
					OnCreate(Saved);
					State = 1;
					DispatchFragments(1);
				}
				else if (State == 1)
				{
					if (_stopped)
						OnRestart();
					OnStart();
					State = 2;
					DispatchFragments(3);
					if (Saved != null)
						OnRestoreInstanceState(Saved);
				}
				else
				{
					OnResume();
					State = 3;
					Saved = null;
					DispatchFragments(4);
					InvalidateOptionsMenu();
				}
			}
			while (State > 0 && State > target)
			{
				if (State == 3)
				{
					DispatchFragments(3);
					OnPause();
					State = 2;
				}
				else if (State == 2)
				{
					DispatchFragments(2);
					OnStop();
					State = 1;
					_stopped = true;
				}
				else
				{
					CurrentActionMode?.Finish();
					foreach (var d in Dialog.OpenDialogs.Where(d => d.Context == this).ToList())
						d.Dismiss();
					DispatchFragments(0);
					OnDestroy();
					State = -1;
				}
			}
		}
	}
}
