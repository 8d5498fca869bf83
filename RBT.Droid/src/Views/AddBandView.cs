using Android.Runtime;
using MvvmCross.Droid.Shared.Attributes;
using Ralsavik.Droid;
using RBT.Core;
using RBT.Core.ViewModels;

namespace RBT.Droid.Views
{
    /// <summary>
    /// Only supplies the layout id. MvxFragment places it in MainViewModel's content frame when
    /// AddBandViewModel is shown.
    /// </summary>
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("rbt.droid.views.AddBandView")]
    public class AddBandView : BaseFragment<AddBandViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.frag_addband;
            }
        }
    }
}
