// Stand-in for Acr.UserDialogs 6.x Android UserDialogsImpl: alerts, confirms, action sheets, prompts and loading as AlertDialogs on the top activity.
using System;
using System.Linq;
using Acr.UserDialogs.Fragments;
using Android.App;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Widget;

namespace Acr.UserDialogs
{
	public class UserDialogsImpl : AbstractUserDialogs
	{
		public const string FragmentTag = "UserDialogs";
		Dialog _loading;

		public UserDialogsImpl(Func<Activity> getTopActivity)
		{
			TopActivityFunc = getTopActivity;
		}

		protected internal Func<Activity> TopActivityFunc { get; set; }

		public override IDisposable Alert(AlertConfig config) => Show(a => new AlertDialog.Builder(a)
			.SetCancelable(false)
			.SetTitle(config.Title)
			.SetMessage(config.Message)
			.SetPositiveButton(config.OkText, (s, e) => config.OnAction?.Invoke())
			.Show());

		public override IDisposable Confirm(ConfirmConfig config) => Show(a => new AlertDialog.Builder(a)
			.SetCancelable(false)
			.SetTitle(config.Title)
			.SetMessage(config.Message)
			.SetPositiveButton(config.OkText, (s, e) => config.OnAction?.Invoke(true))
			.SetNegativeButton(config.CancelText, (s, e) => config.OnAction?.Invoke(false))
			.Show());

		// One row per option; picking a row runs its action. Back cancels without running any.
		public override IDisposable ActionSheet(ActionSheetConfig config) => Show(a => new AlertDialog.Builder(a)
			.SetTitle(config.Title)
			.SetItems(config.Options.Select(o => o.Text).ToArray(), (s, e) => config.Options[e.Which].Action?.Invoke())
			.Show());

		// An EditText holding config.Text; OK (and Cancel when cancellable) return its text.
		public override IDisposable Prompt(PromptConfig config) => Show(a =>
		{
			var input = new EditText(a) { Text = config.Text ?? "" };
			var builder = new AlertDialog.Builder(a)
				.SetCancelable(false)
				.SetTitle(config.Title)
				.SetView(input)
				.SetPositiveButton(config.OkText, (s, e) => config.OnAction?.Invoke(new PromptResult(true, input.Text)));
			if (config.IsCancellable)
				builder.SetNegativeButton(config.CancelText, (s, e) => config.OnAction?.Invoke(new PromptResult(false, input.Text)));
			return builder.Show();
		});

		// A dialog titled with the text (one at a time: a new one replaces the shown one); nothing without an activity.
		public override void ShowLoading(string title = null)
		{
			var activity = TopActivityFunc();
			activity?.RunOnUiThread(() =>
			{
				_loading?.Dismiss();
				_loading = new AlertDialog.Builder(activity).SetCancelable(false).SetTitle(title ?? "Loading").Show();
			});
		}

		public override void HideLoading() => TopActivityFunc()?.RunOnUiThread(() =>
		{
			_loading?.Dismiss();
			_loading = null;
		});

		IDisposable Show(Func<Activity, Dialog> build)
		{
			var activity = TopActivityFunc();
			return Show(activity, () => build(activity));
		}

		// Builds the dialog on the UI thread; disposing dismisses it.
		protected virtual IDisposable Show(Activity activity, Func<Dialog> dialogBuilder)
		{
			Dialog dialog = null;
			var disposed = false;
			activity.RunOnUiThread(() =>
			{
				if (!disposed)
					dialog = dialogBuilder();
			});
			return new Disposer(() => activity.RunOnUiThread(() =>
			{
				disposed = true;
				dialog?.Dismiss();
			}));
		}

		// The config goes to a new framework dialog fragment shown on the activity's FragmentManager.
		protected virtual IDisposable ShowDialog<TFragment, TConfig>(FragmentActivity activity, TConfig config)
			where TFragment : AbstractDialogFragment<TConfig>, new()
			where TConfig : class, new()
		{
			var fragment = new TFragment { Config = config };
			activity.RunOnUiThread(() => fragment.Show(activity.FragmentManager, FragmentTag));
			return new Disposer(() => activity.RunOnUiThread(fragment.Dismiss));
		}

		// The config goes to a new support dialog fragment shown on the activity's SupportFragmentManager.
		protected virtual IDisposable ShowDialog<TFragment, TConfig>(AppCompatActivity activity, TConfig config)
			where TFragment : AbstractAppCompatDialogFragment<TConfig>, new()
			where TConfig : class, new()
		{
			var fragment = new TFragment { Config = config };
			activity.RunOnUiThread(() => fragment.Show(activity.SupportFragmentManager, FragmentTag));
			return new Disposer(() => activity.RunOnUiThread(fragment.Dismiss));
		}

		sealed class Disposer : IDisposable
		{
			Action _action;

			public Disposer(Action action)
			{
				_action = action;
			}

			public void Dispose()
			{
				_action?.Invoke();
				_action = null;
			}
		}
	}
}
