/*
 * Fills a navigation drawer menu from the view model's Items list and keeps the checked entry in
 * step with navigation. OnCreateView adds one menu item per entry, checks entry 0 and binds
 * CurrentViewModel. A tap checks the entry, closes the drawer through the hosting activity and,
 * after a short delay, runs that entry's ShowCommand. A CurrentViewModel change from elsewhere
 * moves the check mark to the matching entry. Both paths share previousMenuItem as the record of
 * the checked item.
 */
using System.Threading.Tasks;
using Android.Content.Res;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Ralsavik.Core;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using System;
using Android.Widget;
using MvvmCross.Droid.Platform;
using Android.Support.V4.Widget;

namespace Ralsavik.Droid
{
    public abstract class BaseNavigationView<TActivityViewModel, TViewModel> : MvxFragment<TViewModel>, NavigationView.IOnNavigationItemSelectedListener
        where TActivityViewModel : BaseMainViewModel where TViewModel : BaseNavigationViewModel
    {
        protected NavigationView navigationView;
        protected IMenuItem previousMenuItem;
        /// <summary>
        /// Holds the last value pushed through the CurrentViewModel binding and stays null until
        /// the binding sets it.
        /// </summary>
        Type _CurrentViewModel = null;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Resources are looked up by name at run time, so a missing layout gives id 0 rather
            // than a build error.
            var resourceNav = Resources.GetIdentifier("navigation", "layout", this.Context.PackageName);
            var view = this.BindingInflate(resourceNav, null);

            var resourceNavigationView = Resources.GetIdentifier("navigation_view", "id", this.Context.PackageName);
            navigationView = view.FindViewById<NavigationView>(resourceNavigationView);
            navigationView.SetNavigationItemSelectedListener(this);

			int i = 0;
			foreach (var item in ViewModel.Items)
			{
				// Arguments are evaluated left to right, so the id and the order both get the
				// current i before it increments. The third entry, for example, gets id 2 and
				// order 2. Item id therefore equals the index into ViewModel.Items, which Navigate
				// and the CurrentViewModel setter rely on.
				var menuItem = navigationView.Menu.Add(item.Group, i, i++, item.Name);
				var iconId = Resources.GetIdentifier(item.ResourceName, "drawable", this.Context.PackageName);
				menuItem.SetIcon(iconId);
			}

			// add padding statusbar
			var topBarId = Resources.GetIdentifier("top_bar", "id", this.Context.PackageName);
			// GetIdentifier returns 0 for an unknown name, so layouts without a top_bar skip this
			// padding.
			if (topBarId != 0)
			{
				var layout = navigationView.GetHeaderView(0).FindViewById<FrameLayout>(topBarId);
				if (layout != null)
				{
					// Sizes the header's top bar to the status bar height so the header content
					// starts below the status bar.
					layout.LayoutParameters.Height = StatusBarHeight;
					layout.RequestLayout();
				}
			}

			// set default viewmodel
			navigationView.Menu.FindItem(0).SetCheckable(true);
			navigationView.Menu.FindItem(0).SetChecked(true);
			previousMenuItem = navigationView.Menu.FindItem(0);

				var bindingSet = this.CreateBinding();
                // Binds this view's CurrentViewModel to the view model property of the same name,
                // and the setter below runs on each change.
                bindingSet.For("CurrentViewModel").To("CurrentViewModel");
                bindingSet.Apply();

            return view;
        }

        public bool OnNavigationItemSelected(IMenuItem item)
        {
            item.SetCheckable(true);
            item.SetChecked(true);
            // Reselecting the already checked entry leaves it checked. Only a different entry
            // unchecks the old one.
            if (previousMenuItem != null && item != previousMenuItem)
            {
                previousMenuItem.SetChecked(false);
            }
            previousMenuItem = item;

            // Forget discards the task so the listener returns at once. Returning true tells
            // Android the selection is handled.
            Navigate(item.ItemId).Forget();

            return true;
        }

        public int StatusBarHeight
        {
            get
            {
                int result = 0;
                // Reads the platform's own status_bar_height dimension from the "android" package
                // and falls back to 0 if no id is found.
                var resourceId = Resources.GetIdentifier("status_bar_height", "dimen", "android");
                if (resourceId > 0)
                {
                    result = Resources.GetDimensionPixelSize(resourceId);
                }

                return result;
            }
        }


        async Task Navigate(int itemId)
        {
            // close drawer
            var activity = (MainFragmentActivity<TActivityViewModel>)this.Activity;
            activity.DrawerLayout.CloseDrawers();

            // waiting for show navigation
            await Task.Delay(250);

            // itemId indexes Items directly because OnCreateView used each entry's index as its
            // menu item id.
            ViewModel.Items[itemId].ShowCommand.Execute(null);
        }

        public Type CurrentViewModel
        {
            get
            {
                return _CurrentViewModel;
            }
            set
            {
                _CurrentViewModel = value;

                // Before OnCreateView has built the menu, the value is only stored.
                if (previousMenuItem == null)
                {
                    return;
                }
                // After a tap, OnNavigationItemSelected has already checked the matching entry, so
                // nothing moves here.
                if (ViewModel.Items[previousMenuItem.ItemId].ViewModelType == _CurrentViewModel)
                {
                    return;
                }

                // Entries are matched by ViewModelType. A view model with no drawer entry gives -1
                // and leaves the check mark where it is.
                int item_number = ViewModel.Items.FindIndex(item => item.ViewModelType == _CurrentViewModel);
                if (item_number == -1)
                {
                    return;
                }

                previousMenuItem.SetChecked(false);
                navigationView.Menu.FindItem(item_number).SetCheckable(true);
                navigationView.Menu.FindItem(item_number).SetChecked(true);
                previousMenuItem = navigationView.Menu.FindItem(item_number);
            }
        }
    }
}
