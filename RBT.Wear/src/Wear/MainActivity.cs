/*
 * Launcher screen of the watch app: it shows a three-entry menu and opens the matching activity
 * when an entry is tapped. OnCreate builds the list and the AndroidWear connection and subscribes
 * to its events. OnResume connects and OnPause disconnects, so the link is open only while this
 * screen is in front. On each connect it sends "/StartApp", and any received data holding the
 * ShowWorkout key starts WorkoutActivity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.Wearable.Views;
using Ralsavik.Wear;
using RBT.Core;
using Ralsavik.Watch;


namespace RBT.Wear
{
	[Activity (Label = "resistancebandtrainer", MainLauncher = true, Icon = "@drawable/icon")]
	public class MainActivity : Activity
	{
        public AndroidWear Wear;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			SetContentView (Resource.Layout.activity_main);

			var list = this.FindViewById<WearableListView> (Resource.Id.activitymainListView1);

            list.SetAdapter (new MenuAdapter (this));

            list.Click += ListView_Click;

            // Handlers are attached here, before the first Connect in OnResume, so no connect or
            // data event is raised without a listener.
            Wear = new AndroidWear(this.ApplicationContext);
            Wear.DataReceived += Wear_DataReceived;
            Wear.OnConnect += Wear_OnConnect;

		}

        private void Wear_OnConnect (object sender, EventArgs e)
        {
            // Runs on every connect, so each return to this screen sends "/StartApp" again.
            Wear.SendData ("/StartApp", Wear.NewDictionnary ());

        }

        private void Wear_DataReceived (object sender, MvxPebbleDataReceivedArgs e)
        {
            // Only the key's presence counts; its value is ignored and data without it is dropped.
            if (e.Data.Contains(PebbleConstant.ShowWorkout))
            {
                StartActivity(typeof(WorkoutActivity));
                return;
            }
        }

        protected override void OnResume ()
        {
            base.OnResume ();
            Wear.Connect ();
        }

        protected override void OnPause ()
        {
            base.OnPause ();
            Wear.Disconnect ();
        }

		private class MenuAdapter : RecyclerView.Adapter
		{
			private Context mContext;

			private LayoutInflater mInflater;

			public MenuAdapter(Context context)
			{
				mContext = context;
				mInflater = LayoutInflater.From (context);
			}

			public override RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
			{
				return new ItemViewHolder (mInflater.Inflate(Resource.Layout.list_item, null), mContext);
			}

			public override void OnBindViewHolder (RecyclerView.ViewHolder holder, int position)
			{
				var itemHolder = holder as ItemViewHolder;

				// Positions 0, 1 and 2 must match the order used in ListView_Click.
				switch (position) 
				{
				case 0:
					itemHolder.Text = mContext.Resources.GetString(Resource.String.MainListCustom);
					itemHolder.Image = Resource.Drawable.custom_workout;
					break;
				case 1:
					itemHolder.Text = mContext.Resources.GetString(Resource.String.MainListQuickWorkout);
					itemHolder.Image = Resource.Drawable.quick_workout;
					break;
				case 2:
					itemHolder.Text = mContext.Resources.GetString(Resource.String.MainListSettings);
					itemHolder.Image = Resource.Drawable.settings;
					break;

				}

				holder.ItemView.Tag = position;

			}
		
			public override int ItemCount {
				get {
					// Raising this without a new switch case would bind a row with no text or
					// image.
					return 3;
				}
			}
		}

		void ListView_Click (object sender, WearableListView.ClickEventArgs e)
		{
			if (e.P0.AdapterPosition == 0) {
				StartActivity(typeof(CustomActivity));
			}
			if (e.P0.AdapterPosition == 1) {
				StartActivity(typeof(QuickActivity));
			}
			if (e.P0.AdapterPosition == 2) {
				StartActivity(typeof(SettingsActivity));
			}
		}
	}
}
