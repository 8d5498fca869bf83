// Stand-in for Mono.Android's Android.App dialogs (Dialog, AlertDialog with its Builder) and the framework dialog fragments.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		static readonly List<Dialog> Open = new List<Dialog>();

		public Dialog(Context context)
		{
			Context = context;
		}

		// The dialogs shown and not yet dismissed, oldest first.
		public static IReadOnlyList<Dialog> OpenDialogs => Open;

		public Context Context { get; }

		public bool IsShowing { get; private set; }

		public bool Cancelable { get; private set; } = true;

		public string Title { get; private set; }

		public View ContentView { get; private set; }

		public event EventHandler ShowEvent;

		public event EventHandler DismissEvent;

		public event EventHandler CancelEvent;

		public void SetTitle(string title) => Title = title;

		public void SetCancelable(bool flag) => Cancelable = flag;

		public void SetContentView(View view) => ContentView = view;

		public virtual void Show()
		{
			if (IsShowing)
				return;
			IsShowing = true;
			Open.Add(this);
			ShowEvent?.Invoke(this, EventArgs.Empty);
		}

		public virtual void Dismiss()
		{
			if (!IsShowing)
				return;
			IsShowing = false;
			Open.Remove(this);
			DismissEvent?.Invoke(this, EventArgs.Empty);
		}

		public virtual void Cancel()
		{
			CancelEvent?.Invoke(this, EventArgs.Empty);
			Dismiss();
		}

		public virtual void OnBackPressed()
		{
			if (Cancelable)
				Cancel();
		}
	}

	// Its ContentView is a vertical LinearLayout: the message TextView, the items ListView, the custom view, then the
	// buttons in the order they were set; a button or item click runs its handler and dismisses.
	public class AlertDialog : Dialog
	{
		readonly Dictionary<int, Button> _buttons = new Dictionary<int, Button>();

		protected internal AlertDialog(Context context) : base(context)
		{
		}

		public string Message { get; private set; }

		public ListView ListView { get; private set; }

		/// <summary>
		/// The buttons exist once Create has run, so this returns them even before Show. Android's
		/// AlertDialog gives null until the dialog has been shown.
		/// </summary>
		public Button GetButton(int whichButton) => _buttons.TryGetValue(whichButton, out var b) ? b : null;

		void Build(Builder b)
		{
			SetTitle(b.Title);
			SetCancelable(b.IsCancelable);
			Message = b.Message;
			var root = new LinearLayout(Context);
			if (Message != null)
				root.AddView(new TextView(Context) { Text = Message });
			if (b.Items != null)
			{
				ListView = new ListView(Context) { Adapter = new StringAdapter(Context, b.Items) };
				ListView.ItemClick += (s, e) =>
				{
					b.ItemHandler?.Invoke(this, new DialogClickEventArgs(e.Position));
					Dismiss();
				};
				root.AddView(ListView);
			}
			if (b.View != null)
				root.AddView(b.View);
			// Buttons are laid out in the order they were set. Android places each button by its
			// kind, whatever the order.
			foreach (var (which, text, handler) in b.Buttons)
			{
				var button = _buttons[which] = new Button(Context) { Text = text };
				button.Click += (s, e) =>
				{
					handler?.Invoke(this, new DialogClickEventArgs(which));
					Dismiss();
				};
				root.AddView(button);
			}
			SetContentView(root);
		}

		public class Builder : Java.Lang.Object
		{
			readonly Context _context;
			internal string Title, Message;
			internal View View;
			internal bool IsCancelable = true;
			internal string[] Items;
			internal EventHandler<DialogClickEventArgs> ItemHandler;
			internal readonly List<(int, string, EventHandler<DialogClickEventArgs>)> Buttons = new List<(int, string, EventHandler<DialogClickEventArgs>)>();

			public Builder(Context context)
			{
				_context = context;
			}

			Builder Set(Action a)
			{
				a();
				return this;
			}

			public Builder SetTitle(string title) => Set(() => Title = title);

			public Builder SetMessage(string message) => Set(() => Message = message);

			public Builder SetView(View view) => Set(() => View = view);

			public Builder SetCancelable(bool cancelable) => Set(() => IsCancelable = cancelable);

			public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) => Set(() => (Items, ItemHandler) = (items, handler));

			Builder Button(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler) => Set(() =>
			{
				Buttons.RemoveAll(x => x.Item1 == (int)which);
				Buttons.Add(((int)which, text, handler));
			});

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, text, handler);

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, text, handler);

			public AlertDialog Create()
			{
				var d = new AlertDialog(_context);
				d.Build(this);
				return d;
			}

			public AlertDialog Show()
			{
				var d = Create();
				d.Show();
				return d;
			}
		}
	}

	sealed class StringAdapter : BaseAdapter
	{
		readonly Context _context;
		readonly string[] _items;

		public StringAdapter(Context context, string[] items)
		{
			_context = context;
			_items = items;
		}

		public override int Count => _items.Length;

		public override long GetItemId(int position) => position;

		public override View GetView(int position, View convertView, ViewGroup parent) => new TextView(_context) { Text = _items[position] };
	}

	// The framework fragments: only dialog fragments shown through Activity.FragmentManager.
	public class Fragment : Java.Lang.Object
	{
		public Activity Activity { get; internal set; }

		public FragmentManager FragmentManager { get; internal set; }

		public virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

		public virtual void OnDestroy()
		{
		}
	}

	public class DialogFragment : Fragment
	{
		public Dialog Dialog { get; private set; }

		public bool Cancelable { get; set; } = true;

		public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

		public virtual void OnCancel(IDialogInterface dialog)
		{
		}

		public virtual void OnDismiss(IDialogInterface dialog)
		{
			if (FragmentManager?.Added.Remove(this) == true)
				OnDestroy();
		}

		/// <summary>
		/// The whole lifecycle runs synchronously and the tag is ignored. Android commits a
		/// fragment transaction that runs later and records the tag for finding the fragment.
		/// </summary>
		public void Show(FragmentManager manager, string tag)
		{
			(Activity, FragmentManager) = (manager.Activity, manager);
			manager.Added.Add(this);
			OnCreate(null);
			var d = Dialog = OnCreateDialog(null);
			var view = OnCreateView(LayoutInflater.From(Activity), null, null);
			if (view != null)
				d.SetContentView(view);
			d.SetCancelable(Cancelable);
			d.CancelEvent += (s, e) => OnCancel(d);
			d.DismissEvent += (s, e) => OnDismiss(d);
			d.Show();
		}

		public virtual void Dismiss() => Dialog?.Dismiss();
	}

	public class FragmentManager : Java.Lang.Object
	{
		internal readonly List<Fragment> Added = new List<Fragment>();

		internal FragmentManager(Activity activity)
		{
			Activity = activity;
		}

		internal Activity Activity { get; }
	}
}
