// Stand-in for an Android device: a UI thread, one activity stack per app, and a user's touches as driver calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Hardware;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
	// A user's mistake (no such view, no dialog, ...): the console prints its message only.
	public class CommandException : Exception
	{
		public CommandException(string message) : base(message)
		{
		}
	}

	// The UI thread: runs posted work in order, with itself as SynchronizationContext.Current there.
	sealed class UiLoop : SynchronizationContext
	{
		readonly Queue<(SendOrPostCallback, object)> _queue = new Queue<(SendOrPostCallback, object)>();
		readonly Thread _thread;
		bool _busy, _stopped;
		public long LastPost;
		public readonly List<Exception> Errors = new List<Exception>();

		public UiLoop()
		{
			_thread = new Thread(Run) { IsBackground = true, Name = "UI" };
			_thread.Start();
		}

		public bool Idle
		{
			get
			{
				lock (_queue)
					return _queue.Count == 0 && !_busy;
			}
		}

		public override void Post(SendOrPostCallback d, object state)
		{
			lock (_queue)
			{
				_queue.Enqueue((d, state));
				LastPost = Environment.TickCount64;
				Monitor.Pulse(_queue);
			}
		}

		public override SynchronizationContext CreateCopy() => this;

		public void Stop()
		{
			lock (_queue)
			{
				_stopped = true;
				Monitor.Pulse(_queue);
			}
		}

		void Run()
		{
			SetSynchronizationContext(this);
			while (true)
			{
				(SendOrPostCallback D, object S) item;
				lock (_queue)
				{
					while (_queue.Count == 0 && !_stopped)
						Monitor.Wait(_queue);
					if (_stopped)
						return;
					item = _queue.Dequeue();
					_busy = true;
				}
				try
				{
					item.D(item.S);
				}
				catch (Exception e)
				{
					lock (Errors)
						Errors.Add(e);
				}
				lock (_queue)
					_busy = false;
			}
		}
	}

	// The phone's stack is its own (base) one, the watch app's a second launcher: each activity goes to its app's stack,
	// chosen by the target activity's assembly (else the caller's).
	sealed class Launcher : DefaultActivityLauncher
	{
		readonly Assembly _watchApp;
		public readonly DefaultActivityLauncher Watch = new DefaultActivityLauncher();
		public bool DrivingWatch;

		public Launcher(Assembly watchApp)
		{
			_watchApp = watchApp;
		}

		public bool IsWatch(Type t) => _watchApp != null && t?.Assembly == _watchApp;

		public override void LaunchActivity(Context from, Intent intent, int requestCode)
		{
			if (IsWatch(intent.ActivityType ?? from?.GetType()))
				Watch.LaunchActivity(from, intent, requestCode);
			else
				base.LaunchActivity(from, intent, requestCode);
			Follow();
		}

		public override void FinishActivity(Activity activity)
		{
			if (IsWatch(activity.GetType()))
				Watch.FinishActivity(activity);
			else
				base.FinishActivity(activity);
			Follow();
		}

		public override void Recreate(Activity activity)
		{
			if (IsWatch(activity.GetType()))
				Watch.Recreate(activity);
			else
				base.Recreate(activity);
			Follow();
		}

		// Application.CurrentActivity is the top of the app being driven (the phone's unless a watch command runs).
		public void Follow() => Application.CurrentActivity = (DrivingWatch ? Watch.Top : Top) ?? Top ?? Watch.Top;
	}

	// Drives one app (Start gives the phone's; Watch the watch app's); both share the UI thread.
	public sealed partial class Host : IDisposable
	{
		sealed class Shared
		{
			public UiLoop Ui;
			public Launcher Launcher;
			public Host Phone;
			public int SeenErrors, Vibrations, Sounds;
		}

		readonly Shared _s;
		readonly DefaultActivityLauncher _launcher;
		readonly bool _isWatch;

		Host(Shared s, bool isWatch)
		{
			_s = s;
			_isWatch = isWatch;
			_launcher = isWatch ? s.Launcher.Watch : s.Launcher;
		}

		// A command's follow-ups have run when nothing was posted for Quiet; while the app keeps posting (a running
		// workout), a command returns after Settle; Timeout fails a UI thread that stays busy.
		public static TimeSpan Quiet { get; set; } = TimeSpan.FromMilliseconds(300);

		public static TimeSpan Settle { get; set; } = TimeSpan.FromSeconds(2);

		public static TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);

		// The watch app's driver (null without wear).
		public Host Watch { get; private set; }

		// HOME = dataDir (default .device); registers the apps' Resource classes (phone: <output>/Resources, watch:
		// <output>/WearResources) and launches the phone app's launcher activity, with wear the watch app's too.
		public static Host Start(string dataDir = null, bool wear = false)
		{
			dataDir = Path.GetFullPath(dataDir ?? ".device");
			Directory.CreateDirectory(dataDir);
			Environment.SetEnvironmentVariable("HOME", dataDir);
			var phoneApp = Assembly.Load("RBT.Droid");
			var watchApp = wear ? Assembly.Load("RBT.Wear") : null;
			var registered = new HashSet<Type>();
			Register(phoneApp, "Resources", registered);
			if (wear)
				Register(watchApp, "WearResources", registered);
			var s = new Shared { Ui = new UiLoop(), Launcher = new Launcher(watchApp) };
			Application.SynchronizationContext = s.Ui;
			Application.ActivityLauncher = s.Launcher;
			Application.CurrentActivity = null;
			var host = s.Phone = new Host(s, false);
			try
			{
				host.Call(() => Launch(phoneApp), Timeout);
				if (wear)
				{
					host.Watch = new Host(s, true);
					host.Watch.Call(() => Launch(watchApp), Timeout);
				}
			}
			catch (Exception)
			{
				host.Dispose();
				throw;
			}
			return host;
		}

		static void Register(Assembly app, string folder, HashSet<Type> registered)
		{
			var asms = new List<Assembly> { app };
			foreach (var name in app.GetReferencedAssemblies())
				try
				{
					asms.Add(Assembly.Load(name));
				}
				catch (Exception)
				{
				}
			foreach (var asm in asms)
				foreach (var ns in new[] { "RBT.Droid", "Ralsavik.Droid", "RBT.Wear" })
					if (asm.GetType(ns + ".Resource") is Type t && registered.Add(t))
						ResourceIdManager.Register(t, Path.Combine(AppContext.BaseDirectory, folder));
		}

		static int Launch(Assembly app)
		{
			Type[] types;
			try
			{
				types = app.GetTypes();
			}
			catch (ReflectionTypeLoadException x)
			{
				types = x.Types.Where(t => t != null).ToArray();
			}
			var main = types.FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
				?? throw new InvalidOperationException(app.GetName().Name + " has no [Activity(MainLauncher = true)]");
			Application.Context.StartActivity(new Intent(Application.Context, main));
			return 0;
		}

		public void Dispose()
		{
			_s.Ui.Stop();
			if (Application.SynchronizationContext == _s.Ui)
				Application.SynchronizationContext = null;
		}

		// Runs f on the UI thread as this app's command and returns its result.
		public T Get<T>(Func<T> f) => Call(f, Settle);

		public void Do(Action a) => Call(() =>
		{
			a();
			return 0;
		}, Settle);

		// Runs f on the UI thread (this app driven), then waits (up to settle) for the app to go quiet; an exception
		// the app threw on the UI thread meanwhile is thrown here.
		T Call<T>(Func<T> f, TimeSpan settle)
		{
			T result = default;
			ExceptionDispatchInfo error = null;
			using var done = new ManualResetEventSlim();
			_s.Ui.Post(_ =>
			{
				_s.Launcher.DrivingWatch = _isWatch;
				_s.Launcher.Follow();
				try
				{
					result = f();
				}
				catch (Exception e)
				{
					error = ExceptionDispatchInfo.Capture(e is TargetInvocationException t ? t.InnerException : e);
				}
				_s.Launcher.DrivingWatch = false;
				_s.Launcher.Follow();
				done.Set();
			}, null);
			if (!done.Wait(Timeout))
				throw new TimeoutException($"the UI thread is still busy after {Timeout.TotalSeconds} s");
			if (settle > TimeSpan.Zero)
				WaitIdle(settle);
			error?.Throw();
			lock (_s.Ui.Errors)
				if (_s.Ui.Errors.Count > _s.SeenErrors)
				{
					var e = _s.Ui.Errors[_s.SeenErrors];
					_s.SeenErrors = _s.Ui.Errors.Count;
					throw new InvalidOperationException("the app failed on the UI thread: " + e.Message, e);
				}
			return result;
		}

		void WaitIdle(TimeSpan settle)
		{
			var start = Environment.TickCount64;
			while (true)
			{
				Thread.Sleep(5);
				var now = Environment.TickCount64;
				if (_s.Ui.Idle)
				{
					if (now - _s.Ui.LastPost >= Quiet.TotalMilliseconds || now - start >= settle.TotalMilliseconds)
						return;
				}
				else if (now - start >= Timeout.TotalMilliseconds)
					throw new TimeoutException($"the UI thread is still busy after {Timeout.TotalSeconds} s");
			}
		}

		// One console command line for this app (see Program).
		public void Run(string line)
		{
			var w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
				return;
			var rest = w.Length > 1 ? w[1].Trim() : "";
			var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Action command = w[0].ToLowerInvariant() switch
			{
				"tap" => () => Tap(rest),
				"row" => () => Row(Arg(args, 0), Arg(args, 1)),
				"long" => () => Long(Arg(args, 0), Arg(args, 1)),
				"menu" => () => Menu(rest),
				"drawer" when rest == "" => Drawer,
				"drawer" => () => Drawer(rest),
				"dialog" => () => Dialog(rest),
				"choose" => () => Choose(Int(Arg(args, 0))),
				"number" => () => Number(Arg(args, 0)),
				"text" => () => Do(() => SetText(Arg(args, 0), rest)),
				"check" => () => Check(rest),
				"picture" => () => Picture(rest),
				"back" => Back,
				"rotate" => Rotate,
				"wait" => () => Wait(Float(Arg(args, 0))),
				"watch" => () => (Watch ?? throw new CommandException("no watch: start with --wear")).Run(rest),
				"accel" => () => Accel(Float(Arg(args, 0)), Float(Arg(args, 1)), Float(Arg(args, 2)), args.Length > 3 ? Int(args[3]) : 1),
				"screen" => () => Wait(0),
				_ => throw new CommandException("unknown command: " + w[0]),
			};
			command();
		}

		static string Arg(string[] args, int i) => i < args.Length ? args[i] : throw new CommandException("missing argument");

		static int Int(string s) => int.TryParse(s, out var n) ? n : throw new CommandException("not a number: " + s);

		static float Float(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : throw new CommandException("not a number: " + s);

		// A tap on the view with that id name or visible text (the top dialog's when one is open); a view that does not
		// take the tap passes it to its parent, a list row to its list.
		public void Tap(string target) => Do(() =>
		{
			var v = Find(Scope(), target);
			if (!v.Enabled)
				throw new CommandException($"'{target}' is disabled");
			for (var x = v; x != null; x = x.Parent)
			{
				if (x.PerformClick())
					return;
				if (x.Parent is AdapterView a && a.PerformItemClick(x, a.IndexOfChild(x), a.GetItemIdAtPosition(a.IndexOfChild(x))))
					return;
			}
			throw new CommandException($"'{target}' does not respond to a tap");
		});

		// Row n (from 1) of a list; "g" or "g.c" (group, child) in an expandable list.
		public void Row(string list, string position) => Press(list, position, false);

		public void Row(string list, int n) => Row(list, n.ToString());

		// A long press on a row: selects it for a contextual action bar.
		public void Long(string list, string position) => Press(list, position, true);

		public void Long(string list, int n) => Long(list, n.ToString());

		void Press(string list, string position, bool longPress) => Do(() =>
		{
			var lv = Find(Scope(), list) as ViewGroup;
			var a = lv as AdapterView;
			if (a == null && lv is not RecyclerView)
				throw new CommandException($"'{list}' is not a list");
			var parts = position.Split('.');
			var pos = Int(parts[0]) - 1;
			if (lv is ExpandableListView e)
				pos = e.GetFlatListPosition(parts.Length > 1 ? ExpandableListView.GetPackedPositionForChild(pos, Int(parts[1]) - 1) : ExpandableListView.GetPackedPositionForGroup(pos));
			var row = lv.GetChildAt(pos) ?? throw new CommandException($"'{list}' shows no row {position} ({lv.ChildCount} rows)");
			var id = a?.GetItemIdAtPosition(pos) ?? -1;
			if (!(longPress ? (a == null ? row.PerformLongClick() : a.PerformItemLongClick(row, pos, id)) : (a == null ? row.PerformClick() : a.PerformItemClick(row, pos, id))))
				throw new CommandException($"row {position} does not respond");
		});

		// An action-mode item, else an options menu item, by title or id name.
		public void Menu(string item) => Do(() =>
		{
			var a = Top();
			foreach (var menu in new[] { a.CurrentActionMode?.Menu, a.OptionsMenu })
				if (menu != null && Items(menu).FirstOrDefault(i => Is(Title(i), item) || Is(IdName(i.ItemId), item)) is IMenuItem it)
				{
					if (!it.IsEnabled)
						throw new CommandException($"'{item}' is disabled");
					menu.PerformIdentifierAction(it.ItemId, MenuPerformFlags.None);
					return;
				}
			throw new CommandException($"no menu item '{item}'");
		});

		// Opens the drawer.
		public void Drawer() => Do(() => DrawerLayout().OpenDrawer(GravityCompat.Start));

		// Picks a drawer entry by number (from 1) or title. The app's drawer waits 250 ms off the UI thread before it
		// navigates, so the command lets that time (with a margin for a busy machine) pass before it settles.
		public void Drawer(string entry)
		{
			PickDrawerEntry(entry);
			Wait(0.5);
		}

		void PickDrawerEntry(string entry) => Do(() =>
		{
			var d = DrawerLayout();
			d.OpenDrawer(GravityCompat.Start);
			var nav = All(d).OfType<NavigationView>().FirstOrDefault() ?? throw new CommandException("the drawer has no entries");
			var items = Items(nav.Menu).ToList();
			var it = int.TryParse(entry, out var n) ? items.ElementAtOrDefault(n - 1) : items.FirstOrDefault(i => Is(Title(i), entry));
			if (it == null)
				throw new CommandException($"no drawer entry '{entry}'");
			nav.Menu.PerformIdentifierAction(it.ItemId, MenuPerformFlags.None);
		});

		DrawerLayout DrawerLayout() => Shown(Root()).OfType<DrawerLayout>().FirstOrDefault() ?? throw new CommandException("no drawer on this screen");

		// A button of the top dialog by its text, or ok / cancel.
		public void Dialog(string button) => Do(() =>
		{
			var d = TopDialog() ?? throw new CommandException("no dialog");
			var b = Shown(d.ContentView).OfType<Button>().FirstOrDefault(x => x is not CompoundButton && Is(x.Text, button))
				?? (d as AlertDialog)?.GetButton(button.ToLowerInvariant() switch { "ok" => (int)DialogButtonType.Positive, "cancel" => (int)DialogButtonType.Negative, _ => 0 });
			if (b != null && !b.Enabled)
				throw new CommandException($"'{button}' is disabled");
			if (b != null)
				b.PerformClick();
			else if (Is(button, "cancel") && d.Cancelable)
				d.Cancel();
			else
				throw new CommandException($"the dialog has no button '{button}'");
		});

		// Item n (from 1) of the top dialog's list (an action sheet's choice).
		public void Choose(int n) => Do(() =>
		{
			var lv = Shown(TopDialog()?.ContentView).OfType<ListView>().FirstOrDefault() ?? throw new CommandException("no dialog with a list");
			var row = lv.GetChildAt(n - 1) ?? throw new CommandException($"the list has {lv.ChildCount} items");
			lv.PerformItemClick(row, n - 1, lv.GetItemIdAtPosition(n - 1));
		});

		// Sets the top dialog's NumberPicker (a number, or one of its displayed values); `dialog ok` confirms. With no
		// dialog open, sets the stars of the screen's RatingBar (a dialog-styled activity).
		public void Number(string value) => Do(() =>
		{
			if (TopDialog() == null && Shown(Root()).OfType<RatingBar>().FirstOrDefault() is RatingBar stars)
			{
				stars.SetRating(Float(value), true);
				return;
			}
			var p = Shown(TopDialog()?.ContentView).OfType<NumberPicker>().FirstOrDefault() ?? throw new CommandException("no dialog with a number");
			var shown = p.GetDisplayedValues();
			var i = shown == null ? -1 : Array.IndexOf(shown, value);
			var v = shown != null ? (i >= 0 ? p.MinValue + i : throw new CommandException($"{value} is not among {string.Join(" ", shown)}")) : Int(value);
			if (v < p.MinValue || v > p.MaxValue)
				throw new CommandException($"{value} is out of {p.MinValue}..{p.MaxValue}");
			p.Value = v;
		});

		public void Number(int value) => Number(value.ToString());

		// Types into the top dialog's (or the screen's) only text field.
		public void Text(string value) => Do(() => SetText(null, value));

		void SetText(string first, string line)
		{
			var scope = Scope();
			var id = first != null ? ResourceIdManager.GetIdentifier(first, "id") : 0;
			var named = id != 0 ? Shown(scope).OfType<EditText>().FirstOrDefault(e => e.Id == id) : null;
			if (named != null && line.Length > first.Length)
			{
				named.Text = line.Substring(first.Length).Trim();
				return;
			}
			var fields = Shown(scope).OfType<EditText>().Where(e => e.Enabled).ToList();
			if (fields.Count != 1)
				throw new CommandException(fields.Count == 0 ? "no text field" : "several text fields: name one (text <idName> <text>)");
			fields[0].Text = line;
		}

		// Toggles a check box.
		public void Check(string idName) => Do(() =>
		{
			if (Find(Scope(), idName) is not CompoundButton c)
				throw new CommandException($"'{idName}' is not a check box");
			if (!c.PerformClick())
				throw new CommandException($"'{idName}' is disabled");
		});

		// Answers the oldest pending outside request (a picture chooser) with the file.
		public void Picture(string file) => Do(() =>
		{
			var path = Path.GetFullPath(file);
			if (!File.Exists(path))
				throw new CommandException("no file " + path);
			if (_launcher.ExternalRequests.Count == 0)
				throw new CommandException("nothing asks for a picture");
			var (from, _, code) = _launcher.ExternalRequests[0];
			_launcher.ExternalRequests.RemoveAt(0);
			_launcher.DeliverResult((Activity)from, code, Result.Ok, new Intent { Data = Android.Net.Uri.Parse(new Uri(path).AbsoluteUri) });
		});

		// The back key: the top dialog, else the open drawer, else the action mode, else the activity.
		public void Back() => Do(() =>
		{
			var a = Top();
			var drawer = Shown(Root()).OfType<DrawerLayout>().FirstOrDefault(d => d.IsDrawerOpen(GravityCompat.Start));
			if (TopDialog() is Dialog dialog)
				dialog.OnBackPressed();
			else if (drawer != null)
				drawer.CloseDrawers();
			else if (a.CurrentActionMode != null)
				a.CurrentActionMode.Finish();
			else
				a.OnBackPressed();
		});

		// A configuration change (rotation): the top activity is saved, destroyed and made again from its bundle.
		public void Rotate() => Do(() => _launcher.Recreate(Top()));

		// Lets the app run for a while (timers, workouts).
		public void Wait(double seconds)
		{
			Thread.Sleep(TimeSpan.FromSeconds(seconds));
			Call(() => 0, Settle);
		}

		// Feeds the accelerometer count samples, 20 ms apart, on the UI thread.
		public void Accel(float x, float y, float z, int count = 1)
		{
			var sensors = (SensorManager)Application.Context.GetSystemService(Context.SensorService);
			for (var i = 0; i < count; i++)
			{
				Call(() =>
				{
					sensors.PushSample(SensorType.Accelerometer, x, y, z);
					return 0;
				}, TimeSpan.Zero);
				Thread.Sleep(20);
			}
			Call(() => 0, Settle);
		}

		// The view with that id name or visible text (in the top dialog when one is open).
		public View Find(string idNameOrText) => Call(() => Find(Scope(), idNameOrText), TimeSpan.Zero);

		Activity Top() => _launcher.Top ?? throw new CommandException("no activity");

		ViewGroup Root() => Top().FindViewById(Android.Resource.Id.Content) as ViewGroup;

		bool Owns(Dialog d) => _s.Launcher.IsWatch(d.Context?.GetType()) == _isWatch;

		Dialog TopDialog() => Android.App.Dialog.OpenDialogs.LastOrDefault(Owns);

		View Scope() => TopDialog()?.ContentView ?? Root();

		static View Find(View scope, string name)
		{
			var id = ResourceIdManager.GetIdentifier(name, "id");
			return Shown(scope).FirstOrDefault(v => id != 0 && v.Id == id) ?? Shown(scope).FirstOrDefault(v => Is(TextOf(v), name))
				?? throw new CommandException($"no view '{name}' on screen");
		}

		static bool Is(string a, string b) => a != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

		// The visible views under v (v first), leaving out a closed drawer's panes.
		static IEnumerable<View> Shown(View v) => v == null || v.Visibility != ViewStates.Visible ? Enumerable.Empty<View>() : new[] { v }.Concat(Children(v).SelectMany(Shown));

		static IEnumerable<View> All(View v) => new[] { v }.Concat(v is ViewGroup g ? Enumerable.Range(0, g.ChildCount).SelectMany(i => All(g.GetChildAt(i))) : Enumerable.Empty<View>());

		static IEnumerable<View> Children(View v)
		{
			if (v is not ViewGroup g)
				return Enumerable.Empty<View>();
			var n = g is DrawerLayout d && !d.IsDrawerOpen(GravityCompat.Start) ? Math.Min(1, g.ChildCount) : g.ChildCount;
			return Enumerable.Range(0, n).Select(g.GetChildAt);
		}

		static IEnumerable<IMenuItem> Items(IMenu menu) => Enumerable.Range(0, menu.Size()).Select(menu.GetItem).Where(i => i.IsVisible);

		static string Title(IMenuItem i) => i.TitleFormatted?.ToString();

		static string IdName(int id) => id != View.NoId && ResourceIdManager.TryGetName(id, out _, out var name) ? name : null;

		static string TextOf(View v) => v is Toolbar t ? t.Title : (v as TextView)?.Text;
	}
}
