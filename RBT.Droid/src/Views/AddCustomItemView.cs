/*
 * An MvvmCross fragment whose FragmentId supplies the layout resource for the base class.
 * OnCreateView adds one piece of behavior: tapping the exercise row calls the view model's
 * DoSelectExercise.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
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
using Android.Content;

namespace RBT.Droid.Views
{
    /// <summary>
    /// Only supplies the layout id. MvxFragment places it in MainViewModel's content frame when
    /// AddCustomItemViewModel is shown.
    /// </summary>
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("rbt.droid.views.AddCustomItemView")]
    public class AddCustomItemView : BaseFragment<AddCustomItemViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.frag_addcustomitem;
            }
        }

        /// <summary>
        /// The lambda reads ViewModel when the row is tapped, not when it is attached, so it uses
        /// whichever view model is set at that moment.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base view must exist first, because the handler goes on a child found in it. The
            // layout needs a view with the exercise id, or FindViewById returns null and the next
            // line throws.
            var ret = base.OnCreateView(inflater, container, savedInstanceState);
            // The exercise row opens the exercise list.
            ret.FindViewById(Resource.Id.exercise).Click += (sender, e) => ViewModel.DoSelectExercise();
            return ret;
        }
    }
}
