/*
 * Dialog-themed activity for the rating screen. On creation it registers itself as the current
 * dialog activity with the resolved ICurrentDialogActivity service, then shows the dlg_rating
 * layout.
 */
using Android.Content;
using Android.Support.Design.Widget;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Views;
using Ralsavik.Droid;
using Android.App;
using MvvmCross.Platform;

namespace RBT.Droid.Views
{
#pragma warning disable 618
	[Activity(Theme = "@style/MyDialogTheme")]
#pragma warning restore 618
	public class RatingView : MvxAppCompatActivity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            Mvx.Resolve<ICurrentDialogActivity>().DialogActivity = this;
            SetContentView(Resource.Layout.dlg_rating);
        }
    }
}
