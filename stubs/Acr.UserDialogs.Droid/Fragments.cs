// Stand-in for Acr.UserDialogs 6.x Android dialog fragments (AbstractDialogFragment, AbstractAppCompatDialogFragment): a config-built dialog.
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.V7.App;

namespace Acr.UserDialogs.Fragments
{
	// A framework dialog fragment whose dialog is built from Config by CreateDialog.
	public abstract class AbstractDialogFragment<T> : DialogFragment where T : class
	{
		public T Config { get; set; }

		protected abstract Dialog CreateDialog(T config);

		// The fragment is as cancelable as the dialog built.
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var dialog = CreateDialog(Config);
			Cancelable = dialog.Cancelable;
			return dialog;
		}
	}

	// A support (AppCompat) dialog fragment whose dialog is built from Config by CreateDialog. Across an activity's
	// recreation in the same process the Config is kept in memory (its key in the saved state); one recreated after a
	// restart has no Config (its callbacks are gone): it shows nothing.
	public abstract class AbstractAppCompatDialogFragment<T> : AppCompatDialogFragment where T : class
	{
		const string StoreKey = "acr.userdialogs.config";
		static readonly Dictionary<long, T> Store = new Dictionary<long, T>();
		static long _lastKey;

		public T Config { get; set; }

		protected abstract Dialog CreateDialog(T config);

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			if (Config == null && savedInstanceState != null && Store.Remove(savedInstanceState.GetLong(StoreKey), out var config))
				Config = config;
			if (Config == null)
				ShowsDialog = false;
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			if (Config != null)
			{
				Store[++_lastKey] = Config;
				outState.PutLong(StoreKey, _lastKey);
			}
		}

		// The fragment is as cancelable as the dialog built.
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var dialog = CreateDialog(Config);
			Cancelable = dialog.Cancelable;
			return dialog;
		}
	}
}
