/*
 * A fragment for SelectExerciseViewModel, placed in MainViewModel's content_frame. FragmentId
 * gives BaseFragment the layout resource to use. OnCreateView adds a close on item click to the
 * inflated view.
 */
using Android.Runtime;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using Ralsavik.Droid;
using RBT.Core.ViewModels;

namespace RBT.Droid.Views
{
    /// <summary>
    /// The list binds the picked position to the view model; picking a row then closes the screen.
    /// </summary>
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("rbt.droid.views.SelectExerciseView")]
    public class SelectExerciseView : BaseFragment<SelectExerciseViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                // The layout must contain a ListView with id listview, which OnCreateView looks
                // up.
                return Resource.Layout.frag_selectexercise;
            }
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var ret = base.OnCreateView(inflater, container, savedInstanceState);
            // This is hooked on the view the base returns. If the layout had no
            // Resource.Id.listview, FindViewById would give null and this line would throw.
            ret.FindViewById<ListView>(Resource.Id.listview).ItemClick += (sender, e) => ViewModel.DoClose();
            return ret;
        }
    }
}
