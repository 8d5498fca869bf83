/*
 * Launcher activity that hosts every fragment of the app. It registers crash and metrics reporting
 * before the base OnCreate runs. It connects the watch service while in the foreground and
 * disconnects it on pause, and it declares to the fragment cache which views it can show.
 * CloseFrag pops the top back-stack entry only when one exists.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using HockeyApp.Android;
using HockeyApp.Android.Metrics;
using Ralsavik.Droid;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using Ralsavik.Watch;
using RBT.Core;
using RBT.Core.ViewModels;

namespace RBT.Droid.Views
{
#pragma warning disable 618
	[Activity(MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/AppTheme", Name = "rbt.droid.views.MainView")]
#pragma warning restore 618
	public class MainView : MainFragmentActivity<MainViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            // Register with HockeyApp
            CrashManager.Register(this, "YOUR_HOCKEYAPP_APP_ID");

            MetricsManager.Register(this, Application, "YOUR_HOCKEYAPP_APP_ID");

            base.OnCreate(bundle);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Connect here pairs with Disconnect in OnPause, so the watch link is held only while
            // the activity is in the foreground.
            Mvx.Resolve<IWatchCentral>().Connect();
        }

        protected override void OnPause()
        {
            base.OnPause();
            Mvx.Resolve<IWatchCentral>().Disconnect();
        }

        public void CloseFrag()
        {
            // The count check avoids popping an empty stack. PopBackStackImmediate finishes the
            // pop before it returns.
            if(SupportFragmentManager.BackStackEntryCount > 0)
              SupportFragmentManager.PopBackStackImmediate();
        }

        /// <summary>
        /// Registers each fragment with its view model. The entries use three flag patterns: the
        /// navigation fragment alone uses (false, false, true), eight screens use (false, true,
        /// true) and eleven use (true, false, true). AddFragment defines what each flag controls.
        /// </summary>
        public override void BuildFragmentsInfo(ActivityFragmentCacheInfoFactory activityCache)
        {
            activityCache.AddFragment<MainNavigationView, MainNavigationViewModel>(false, false, true);

            activityCache.AddFragment<SelectCustomView, SelectCustomViewModel>  (false,  true, true);

            activityCache.AddFragment<StartQuickView, StartQuickViewModel>      (false,  true, true);
            activityCache.AddFragment<HistoryView, HistoryViewModel>            (false,  true, true);
            activityCache.AddFragment<ProgressView, ProgressViewModel>          (false,  true, true);
            activityCache.AddFragment<BuyView, BuyViewModel>                    (false,  true, true);
            activityCache.AddFragment<ExerciseSettingsView, ExerciseSettingsViewModel>  (false,  true, true);
            activityCache.AddFragment<EquipmentView, EquipmentViewModel>                (false,  true, true);
            activityCache.AddFragment<SettingsView, SettingsViewModel>                  (false,  true, true);
            activityCache.AddFragment<ProgressSettingsView, ProgressSettingsViewModel>  ( true, false, true);
            activityCache.AddFragment<AddCustomView, AddCustomViewModel>        ( true, false, true);
            activityCache.AddFragment<StartCustomView, StartCustomViewModel>    ( true, false, true);
            activityCache.AddFragment<WorkoutSettingsView, WorkoutSettingsViewModel>    ( true, false, true);
            activityCache.AddFragment<WorkoutView, WorkoutViewModel>            ( true, false, true);
            activityCache.AddFragment<WorkoutEndView, WorkoutEndViewModel>      ( true, false, true);
            activityCache.AddFragment<AddExerciseView, AddExerciseViewModel>    ( true, false, true);
            activityCache.AddFragment<AddBandView, AddBandViewModel>            ( true, false, true);
            activityCache.AddFragment<AddCustomItemView, AddCustomItemViewModel>( true, false, true);
            activityCache.AddFragment<SelectExerciseView, SelectExerciseViewModel>( true, false, true);
            activityCache.AddFragment<LoginView, LoginViewModel>                ( true, false, true);
        }
    }
}
