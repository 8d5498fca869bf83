/*
 * Fragment for workout settings, shown in the main activity's content frame. It only supplies the
 * frag_workoutsettings layout id and leaves inflation, binding and lifecycle to BaseFragment with
 * WorkoutSettingsViewModel.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using Ralsavik.Droid;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using MvvmCross.Droid.Shared.Attributes;
using RBT.Core.ViewModels;
using RBT.Core;

namespace RBT.Droid.Views
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("rbt.droid.views.WorkoutSettingsView")]
    public class WorkoutSettingsView : BaseFragment<WorkoutSettingsViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.frag_workoutsettings;
            }
        }
    }
}
