/*
 * Navigation fragment placed in the main activity's listview_layout container; all behaviour comes
 * from BaseNavigationView with the main and navigation view models.
 */
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using Ralsavik.Droid;
using RBT.Core.ViewModels;

namespace RBT.Droid.Views
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.listview_layout)]
    [Register("rbt.droid.views.MainNavigationView")]
    public class MainNavigationView : BaseNavigationView<MainViewModel, MainNavigationViewModel>
    {
    }
}
