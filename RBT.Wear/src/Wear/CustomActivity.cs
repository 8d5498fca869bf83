/*
 * When the watch connects, the activity asks the phone for its list of custom workouts. Replies
 * that carry a count refill _names. The adapter reads _names directly, so NotifyDataSetChanged is
 * enough to redraw the rows. A tap sends the tapped row's position under the same key and closes
 * the activity.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.Wearable.Views;
using Android.Views;
using Ralsavik.Watch;
using RBT.Core;

namespace RBT.Wear
{
	/// <summary>
	/// Asks the phone for its custom workouts, lists their names and starts the one picked.
	/// </summary>
	[Activity (Label = "Custom workouts")]
	public class CustomActivity : WearActivity
	{
		/// <summary>
		/// This is owned by the activity and read by NamesAdapter for both the row count and the
		/// row texts.
		/// </summary>
		readonly List<string> _names = new List<string> ();
		WearableListView _list;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.activity_custom);
			_list = FindViewById<WearableListView> (Resource.Id.customList);
			_list.SetAdapter (new NamesAdapter (this));
			_list.Click += (sender, e) =>
			{
				// AdapterPosition indexes _names. The phone therefore gets the workout's position
				// in the list it sent, for example 2 for the third row.
				Send (PebbleConstant.CustomWorkout, e.P0.AdapterPosition);
				Finish ();
			};
		}

		// -1 asks for the list; the phone answers with the count and the names under 500 + index.
		protected override void OnConnected ()
		{
			Send (PebbleConstant.CustomWorkout, -1);
		}

		protected override void OnData (IMvxPebbleDictionary data)
		{
			var count = data.Long (PebbleConstant.CustomWorkout);
			// A message without the count key is not a list answer, so it leaves the names already
			// shown unchanged.
			if (count == null)
				return;
			_names.Clear ();
			// The names come from keys 500 to 500 + count − 1. A count of 3 reads keys 500, 501
			// and 502.
			for (int i = 0; i < count; i++)
				_names.Add (data.String (500 + i));
			_list.GetAdapter ().NotifyDataSetChanged ();
		}

		class NamesAdapter : RecyclerView.Adapter
		{
			readonly CustomActivity _activity;

			public NamesAdapter (CustomActivity activity)
			{
				_activity = activity;
			}

			public override RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
			{
				// The row is inflated with a null parent, so no layout parameters come from the
				// list.
				return new ItemViewHolder (LayoutInflater.From (_activity).Inflate (Resource.Layout.list_item, null), _activity);
			}

			public override void OnBindViewHolder (RecyclerView.ViewHolder holder, int position)
			{
				var itemHolder = (ItemViewHolder)holder;
				itemHolder.Text = _activity._names[position];
				itemHolder.Image = Resource.Drawable.custom_workout;
			}

			public override int ItemCount => _activity._names.Count;
		}
	}
}
