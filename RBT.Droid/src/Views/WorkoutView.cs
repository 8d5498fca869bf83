/*
 * Fragment for a running workout. It shows a radial countdown bound to the view model, a calorie
 * readout in the options menu, a banner ad for non-pro users, and a confirmation before leaving
 * with back. OnCreateView wires the bindings and the ad. The lifecycle overrides pause, resume and
 * destroy the ad and hide or show the action bar's up arrow. CanPressBack pauses the exercise and
 * asks before allowing back, and AskToBack carries the user's Yes into the second back press it
 * triggers.
 */
using Android.Gms.Ads;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using Ralsavik.Droid;
using RadialProgress;
using RBT.Core;
using RBT.Core.ViewModels;
using System;

namespace RBT.Droid.Views
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("rbt.droid.views.WorkoutView")]
    public class WorkoutView : BaseFragment<WorkoutViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.frag_workout;
            }
        }

        IMenuItem CalMenuItem;
        AdView _Ad;

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var ret = base.OnCreateView(inflater, container, savedInstanceState);

            var radialProgress = ret.FindViewById<RadialProgressView>(Resource.Id.rpCounter);

            // The label truncates the remaining amount divided by 1000 and adds one. With MaxValue
            // 30000 and value 12500, 17500 remain and the label reads 18; at value 30000 it reads
            // 1, so it never shows 0 while the value is at or below MaxValue.
            radialProgress.LabelTextDelegate = (float f) => {
                return ((int)((radialProgress.MaxValue - f) / 1000) + 1).ToString();
            };

            var set = this.CreateBindingSet<WorkoutView, WorkoutViewModel>();

            // Calories binds by name to this fragment's own property. The other bindings target
            // the progress view: ProgressColor goes through the NativeColor converter and taps go
            // to RadialProgressClick.
            set.Bind(this).For("Calories").To(vm => vm.Calories);
            set.Bind(radialProgress).For(rp => rp.MaxValue).To(vm => vm.MaxValue);
            set.Bind(radialProgress).For(rp => rp.Value).To(vm => vm.Count);
            set.Bind(radialProgress).For(rp => rp.ProgressColor).To(vm => vm.ProgressColor).WithConversion("NativeColor");
            set.Bind(radialProgress).For("Click").To(vm => vm.RadialProgressClick);

            // None of the bindings in the set take effect until Apply is called.
            set.Apply();

            // Only non-pro users get a banner. Otherwise _Ad stays null, which every lifecycle
            // override checks before touching it.
            if (!ViewModel.IsPro)
            {
                //Create an ad.
                _Ad = new AdView(this.Activity);
                // SmartBanner sizes the ad to the screen width. The view is appended to
                // linearLayout after loading has started.
                _Ad.AdSize = AdSize.SmartBanner;
                _Ad.AdUnitId = "YOUR_ADMOB_AD_UNIT_ID";

                //Create an ad request.
                var adRequestBuilder = new AdRequest.Builder();

                //Start loading the ad.
                _Ad.LoadAd(adRequestBuilder.Build());

                //Add the AdMob view to the view hierarchy.

                ret.FindViewById<LinearLayout>(Resource.Id.linearLayout).AddView(_Ad);
            }

            return ret;
        }

        /// <summary>
        /// The dialog's Yes button sets this to false so the back press it replays passes
        /// CanPressBack once; CanPressBack then sets it back to true.
        /// </summary>
        public bool AskToBack = true;

        /// <summary>
        /// The up arrow is hidden for as long as the fragment is started and shown again in OnStop.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();

            (this.Activity as MainView).SupportActionBar.SetDisplayHomeAsUpEnabled(false); 
        }

        public override void OnStop()
        {
            base.OnStop();

            (Activity as MainView).SupportActionBar.SetDisplayHomeAsUpEnabled(true); 
        }

        /// <summary>
        /// CalMenuItem is assigned only in OnCreateOptionsMenu, so the menu must exist before a
        /// value is read; a value bound before then is skipped, and the next tick writes it.
        /// </summary>
        public string Calories
        {
            get
            {
                return CalMenuItem.TitleFormatted.ToString();
            }

            set
            {
                CalMenuItem?.SetTitle(value);
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // The ad view is resumed, paused and destroyed in step with the fragment, as the
            // AdView API expects.
            if (_Ad != null)
                _Ad.Resume();
        }

        public override void OnPause()
        {
            base.OnPause();

            if (_Ad != null)
                _Ad.Pause();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // The ad is destroyed with the view; a recreated view builds a new ad in OnCreateView.
            if (_Ad != null)
                _Ad.Destroy();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.menu_frag_workout, menu);
            // Keeps the calorie menu item that the Calories property writes its title to.
            CalMenuItem = menu.FindItem(Resource.Id.menu_cal);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_end:
                    {
                        // After End runs, the item still goes to the base handler.
                        ViewModel.End.Execute(null);
                        break;
                    }
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool CanPressBack()
        {
            // The workout is paused on each back press outside rest, including the one that opens
            // the dialog; choosing No leaves it paused.
            if (!ViewModel.IsRest)
                 ViewModel.Pause();

            // This is the second pass after Yes: the flag is reset and the back press is allowed.
            if (!AskToBack)
            {
                AskToBack = true;
                return true;
            }

            // The dialog returns at once, and returning false keeps the screen. A later Yes
            // replays back with AskToBack false.
            new Android.App.AlertDialog.Builder(Activity).SetMessage(RBT.Core.Strings.ExitWorkout)
                                                          .SetPositiveButton(RBT.Core.Strings.Yes, (s, e) => 
                                                                             {
                                                                                AskToBack = false;
                                                                                this.Activity.OnBackPressed();
                                                                             })
                                                          .SetNegativeButton(RBT.Core.Strings.No, (s, e) => 
                                                                             {
                                                                             })
                                                          .Show();
            
            return false;
        }
    }
}
