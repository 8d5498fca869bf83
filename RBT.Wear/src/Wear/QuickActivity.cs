using Android.App;
using Android.OS;
using Android.Widget;
using Ralsavik.Watch;
using RBT.Core;

namespace RBT.Wear
{
	/// <summary>
	/// Starts a quick workout on the phone with the phone's quick settings.
	/// </summary>
	[Activity (Label = "Quick workout")]
	public class QuickActivity : WearActivity
	{
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.activity_quick);
			FindViewById<Button> (Resource.Id.start).Click += (sender, e) =>
			{
				Send (PebbleConstant.StartQuick, 1);
				Finish ();
			};
		}

		protected override void OnData (IMvxPebbleDictionary data)
		{
		}
	}
}
