/*
 * Fragment for progress settings that opens every group of its expandable list each time it
 * starts. Expansion runs in OnStart, after the view exists. As a result, groups the user collapsed
 * are reopened on every return to this screen.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Shared.Attributes;
using Ralsavik.Droid;
using RBT.Core.ViewModels;

namespace RBT.Droid.Views
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("rbt.droid.views.ProgressSettingsView")]
    public class ProgressSettingsView : BaseFragment<ProgressSettingsViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.frag_progresssettings;
            }
        }

        public override void OnStart()
        {
            base.OnStart();

            var lv = this.View.FindViewById<MvxExpandableListView>(Resource.Id.simpleExpandableListView);
            var listAdapter = lv.ExpandableListAdapter as MvxExpandableListAdapter;

            // Uses the adapter's group count at start time, so groups added later stay collapsed
            // until the next start.
            for (int i = 0; i < listAdapter.GroupCount; i++)
            {
                lv.ExpandGroup(i);
            }

        }
    }
}
