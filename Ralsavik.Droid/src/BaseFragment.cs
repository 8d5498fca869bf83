using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using Ralsavik.Core;

namespace Ralsavik.Droid
{
	// What MainFragmentActivity asks the visible screen on back.
	internal interface IBaseFragment
	{
		bool CanPressBack();
	}

	/// <summary>
	/// Base of the app's screens: binding-inflates FragmentId, shows the toolbar title and the view model's
	/// menu, and follows its lifecycle.
	/// </summary>
	public abstract class BaseFragment<TViewModel> : MvxFragment<TViewModel>, IBaseFragment where TViewModel : BaseViewModel
	{
		string _toolbarTitle;

		protected abstract int FragmentId { get; }

		// Defaults to ViewModel.Title.
		public string ToolbarTitle
		{
			get { return _toolbarTitle ?? ViewModel?.Title; }
			set
			{
				_toolbarTitle = value;
				ShowTitle();
			}
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetHasOptionsMenu(true);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			return this.BindingInflate(FragmentId, null);
		}

		public override void OnResume()
		{
			base.OnResume();
			ShowTitle();
			if (ViewModel != null)
				ViewModel.PropertyChanged += TitleChanged;
			ViewModel?.Resume();
		}

		public override void OnPause()
		{
			base.OnPause();
			if (ViewModel != null)
				ViewModel.PropertyChanged -= TitleChanged;
			ViewModel?.Stop();
		}

		// A screen restored under another one is started with its view model but never resumed, so it stops here.
		public override void OnDestroy()
		{
			base.OnDestroy();
			ViewModel?.Stop();
		}

		// The toolbar follows the view model's Title (the workout's running time).
		void TitleChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(ViewModel.Title) || string.IsNullOrEmpty(e.PropertyName))
				ShowTitle();
		}

		// One item per ViewModel.MenuItems entry: id ItemId, title Name, icon the drawable named ResourceName.
		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			foreach (var item in ViewModel?.MenuItems ?? new List<MenuItem>())
			{
				var menuItem = menu.Add(0, item.ItemId, 0, item.Name);
				if (!string.IsNullOrEmpty(item.ResourceName))
				{
					menuItem.SetIcon(Resources.GetIdentifier(item.ResourceName, "drawable", Activity.PackageName));
				}
				menuItem.SetShowAsAction(item.ShowAsAction ? ShowAsAction.IfRoom : ShowAsAction.Never);
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			var menuItem = ViewModel?.MenuItems.FirstOrDefault(m => m.ItemId == item.ItemId);
			if (menuItem == null)
			{
				return base.OnOptionsItemSelected(item);
			}
			menuItem.Command.Execute(null);
			return true;
		}

		// False keeps the back press from going further.
		public virtual bool CanPressBack()
		{
			return true;
		}

		void ShowTitle()
		{
			var activity = Activity as AppCompatActivity;
			if (activity != null && IsAdded && !IsHidden)
			{
				activity.SupportActionBar.Title = ToolbarTitle;
			}
		}
	}
}
