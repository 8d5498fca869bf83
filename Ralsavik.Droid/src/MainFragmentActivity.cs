/*
 * Base for the app's main activity. It looks up its layout, toolbar and drawer by name at run
 * time, wires the drawer toggle, and hosts MvvmCross's fragment cache, which subclasses fill in
 * BuildFragmentsInfo. Before each fragment change, root screens clear the back stack. ShowRoot
 * switches the toolbar between the drawer icon and the up arrow, and runs again whenever the back
 * stack empties. Back presses go first to an open drawer, then to the visible IBaseFragment. Two
 * presentation hints close the current dialog activity or return to the root screen.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Shared.Caching;
using MvvmCross.Droid.Shared.Presenter;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;
using Ralsavik.Core;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using SupportFragmentManager = Android.Support.V4.App.FragmentManager;
using SupportFragmentTransaction = Android.Support.V4.App.FragmentTransaction;

namespace Ralsavik.Droid
{
	/// <summary>
	/// The main activity: drawer and toolbar around the fragment cache built by BuildFragmentsInfo. Root screens
	/// (CustomFragmentInfo.IsRoot) empty the back stack and show the drawer toggle; pushed ones the up arrow.
	/// </summary>
	public abstract class MainFragmentActivity<TViewModel> : MvxCachingFragmentCompatActivity<TViewModel> where TViewModel : BaseMainViewModel
	{
		public DrawerLayout DrawerLayout { get; private set; }

		// DrawerIndicatorEnabled while a root screen shows.
		public ActionBarDrawerToggle DrawerToggle { get; private set; }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			// Layouts and views are resolved by name, since this library has no identifiers for
			// the app's resources. A missing name gives 0.
			SetContentView(Resources.GetIdentifier("main", "layout", PackageName));
			var toolbar = FindViewById<Toolbar>(Resources.GetIdentifier("toolbar", "id", PackageName));
			SetSupportActionBar(toolbar);
			DrawerLayout = FindViewById<DrawerLayout>(Resources.GetIdentifier("drawer_layout", "id", PackageName));
			// The two zeros are the drawer's open and close description strings.
			DrawerToggle = new ActionBarDrawerToggle(this, DrawerLayout, toolbar, 0, 0);
			// This fires only while the up arrow shows (indicator disabled), so the arrow acts as
			// back.
			DrawerToggle.ToolbarNavigationClick += (s, e) => OnBackPressed();
			DrawerToggle.SyncState();
			// Only the empty case is handled here. Non-root screens switch to the arrow in
			// OnBeforeFragmentChanging.
			SupportFragmentManager.BackStackChanged += (s, e) =>
			{
				if (SupportFragmentManager.BackStackEntryCount == 0)
				{
					ShowRoot(true);
				}
			};
			// After recreation, the restored back stack decides the starting state.
			ShowRoot(SupportFragmentManager.BackStackEntryCount == 0);

			// ReturnHomePresentationHint belongs to the app's core, which this library does not reference: matched by name.
			var presenter = Mvx.Resolve<IMvxViewPresenter>() as MvxFragmentsPresenter;
			presenter?.AddPresentationHintHandler<ClosePresentationHint>(hint => CloseDialogActivity());
			// For any other hint type this handler returns false, and ReturnHome is not called.
			presenter?.AddPresentationHintHandler<MvxPresentationHint>(hint => hint.GetType().Name == "ReturnHomePresentationHint" && ReturnHome());

			// The bundle is null only on a first start, so these two calls run once per launch,
			// not on every recreation.
			if (bundle == null)
			{
				ViewModel.ShowMenuAndFirstDetail();
				Mvx.Resolve<IAzureService>().RestoreData();
			}
		}

		public override IFragmentCacheConfiguration BuildFragmentCacheConfiguration()
		{
			var configuration = new FragmentCacheConfigurationCustomFragmentInfo();
			// The cast requires the configuration's factory to be an
			// ActivityFragmentCacheInfoFactory.
			BuildFragmentsInfo((ActivityFragmentCacheInfoFactory)configuration.MvxCachedFragmentInfoFactory);
			return configuration;
		}

		// Registers each fragment with its view model (ActivityFragmentCacheInfoFactory.AddFragment).
		public virtual void BuildFragmentsInfo(ActivityFragmentCacheInfoFactory activityCache)
		{
		}

		protected override void OnBeforeFragmentChanging(IMvxCachedFragmentInfo fragmentInfo, SupportFragmentTransaction transaction)
		{
			base.OnBeforeFragmentChanging(fragmentInfo, transaction);
			var info = fragmentInfo as CustomFragmentInfo;
			if (info != null && info.IsRoot)
			{
				// A null name with the inclusive flag pops every entry before the root screen's
				// transaction, so root screens never stack.
				SupportFragmentManager.PopBackStackImmediate(null, SupportFragmentManager.PopBackStackInclusive);
				ShowRoot(true);
			}
			else if (fragmentInfo.AddToBackStack)
			{
				ShowRoot(false);
			}
			// -1 means no animations. Only EnterAnimation is tested; the other three values are
			// passed on as they are.
			if (info != null && info.EnterAnimation != -1)
			{
				transaction.SetCustomAnimations(info.EnterAnimation, info.ExitAnimation, info.PopEnterAnimation, info.PopExitAnimation);
			}
		}

		// The drawer closes first; then the visible screen's CanPressBack decides.
		public override void OnBackPressed()
		{
			if (DrawerLayout != null && DrawerLayout.IsDrawerOpen(GravityCompat.Start))
			{
				DrawerLayout.CloseDrawers();
				return;
			}
			// This is the last visible fragment that implements IBaseFragment. If there is none,
			// the default back handling runs.
			var screen = SupportFragmentManager.Fragments.LastOrDefault(f => f.IsVisible && f is IBaseFragment) as IBaseFragment;
			if (screen != null && !screen.CanPressBack())
			{
				return;
			}
			base.OnBackPressed();
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// While the drawer indicator shows, the toggle consumes the Home item. Otherwise Home
			// falls through and acts as back.
			if (DrawerToggle != null && DrawerToggle.OnOptionsItemSelected(item))
			{
				return true;
			}
			if (item.ItemId == Android.Resource.Id.Home)
			{
				OnBackPressed();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		// A result for the activity's own request (billing) also goes to every fragment.
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// Requests started by a fragment carry bits above the low 16 and return here. Only the
			// activity's own requests, for example 1001 >> 16 = 0, reach every fragment.
			if ((requestCode >> 16) != 0)
			{
				return;
			}
			foreach (var fragment in SupportFragmentManager.Fragments)
			{
				fragment.OnActivityResult(requestCode, (int)resultCode, data);
			}
		}

		// Back to the root screen.
		public bool ReturnHome()
		{
			// This is the same inclusive pop as for root screens. If anything was popped, the
			// BackStackChanged handler restores the drawer icon. It always returns true.
			SupportFragmentManager.PopBackStackImmediate(null, SupportFragmentManager.PopBackStackInclusive);
			return true;
		}

		/// <summary>
		/// Finishes the activity recorded in ICurrentDialogActivity, if any, and clears the record
		/// so a later hint does nothing.
		/// </summary>
		bool CloseDialogActivity()
		{
			var current = Mvx.Resolve<ICurrentDialogActivity>();
			current.DialogActivity?.Finish();
			current.DialogActivity = null;
			return true;
		}

		void ShowRoot(bool root)
		{
			// This needs DrawerToggle and the support action bar set by OnCreate. Before that it
			// throws.
			DrawerToggle.DrawerIndicatorEnabled = root;
			SupportActionBar.SetDisplayHomeAsUpEnabled(!root);
		}
	}
}
