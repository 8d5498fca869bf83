/*
 * Fragment for the purchase screen whose only logic forwards activity results to the pro-edition
 * service. When the registered IProEditionService is a GooglePlayProEditionService, the request
 * code, result and intent go to its HandleActivityResult. With any other implementation the result
 * is dropped.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using Ralsavik.Droid;
using RBT.Core;
using RBT.Core.ViewModels;
using Ralsavik.Core;
using MvvmCross.Platform;

namespace RBT.Droid.Views
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("rbt.droid.views.BuyView")]
    public class BuyView : BaseFragment<BuyViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.frag_buy;
            }
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            if (Mvx.Resolve<IProEditionService>() is GooglePlayProEditionService Service)
                Service.HandleActivityResult(requestCode, (Result)resultCode, data);
        }
    }
}
