/*
 * Fragment shown when a workout ends, listing its exercises with a contextual action bar. Non-pro
 * users see an interstitial ad as the view is created. Back never leaves directly: CanPressBack
 * runs the view model's End command and returns false, the same value WorkoutView returns to keep
 * its screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using Ralsavik.Droid;
using RBT.Core.ViewModels;
using MvvmCross.Platform;
using RBT.Core;

namespace RBT.Droid.Views
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("rbt.droid.views.WorkoutEndView")]
    public class WorkoutEndView : ListViewFragment<WorkoutEndViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.frag_workoutend;
            }
        }

        protected override int CABMenu
        {
            get
            {
                return Resource.Menu.workout_end;
            }
        }

        protected override int ListViewRes
        {
            get
            {
                return Resource.Id.simpleExpandableListView;
            }
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // The ad is requested before the base builds the view, and this happens on every view
            // creation for non-pro users.
            if (!ViewModel.IsPro)
                Mvx.Resolve<IAdNetwork>().ShowInterstitial();

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override bool CanPressBack()
        {
            ViewModel.End.Execute(null);
            return false;
        }

        /// <summary>
        /// Both handled items pass every selected position to the view model and leave the action
        /// mode open. Any other item returns false.
        /// </summary>
        public override bool OnActionItemClicked(Android.Views.ActionMode mode, Android.Views.IMenuItem item)
        {
            var vm = ViewModel;
            if (item.ItemId == Resource.Id.cm_decrease)
            {
                vm.DecreaseResistance(SelectedPositions);
                return true;
            }
            else if (item.ItemId == Resource.Id.cm_share)
            {
                vm.IncreaseResistance(SelectedPositions);
                return true;
            }

            return false;
        }
    }
}
