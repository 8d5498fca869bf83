/*
 * Checkboxes and buttons each send one key and value to the phone, and OnData fills the widgets
 * from the phone's answer. _isTimed, _workoutTime, _time and _reps hold the last shown values. The
 * buttons compute the next value from these fields, so nothing changes on screen until the phone
 * replies.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Ralsavik.Watch;
using RBT.Core;

namespace RBT.Wear
{
	/// <summary>
	/// Shows the phone's quick workout settings and sends each change; the phone answers with the
	/// saved values.
	/// </summary>
	[Activity (Label = "Settings")]
	public class SettingsActivity : WearActivity
	{
		/// <summary>
		/// These are parallel arrays: the checkbox at index i sends and shows MuscleKeys[i]. Both
		/// arrays must keep the same order and length.
		/// </summary>
		static readonly int[] MuscleIds = { Resource.Id.arms, Resource.Id.legs, Resource.Id.core, Resource.Id.back, Resource.Id.chest, Resource.Id.shoulders };
		static readonly int[] MuscleKeys = { PebbleConstant.Arms, PebbleConstant.Legs, PebbleConstant.Core, PebbleConstant.Back, PebbleConstant.Chest, PebbleConstant.Shoulders };

		/// <summary>
		/// This is true while OnData sets the checkboxes, so their CheckedChange handlers do not
		/// send the phone's own values back.
		/// </summary>
		bool _showing;
		bool _isTimed;
		int _workoutTime;
		int _time;
		int _reps;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.activity_settings);
			for (int i = 0; i < MuscleIds.Length; i++)
			{
				// The key is copied to a local so each lambda keeps its own key. Capturing i
				// directly would make every handler read i after the loop, which is 6, outside the
				// array.
				var key = MuscleKeys[i];
				FindViewById<CheckBox> (MuscleIds[i]).CheckedChange += (sender, e) =>
				{
					if (!_showing)
						Send (key, e.IsChecked ? 1 : 0);
				};
			}
			// The duration never goes below 1 minute: at 1, minus sends 1 again.
			FindViewById<Button> (Resource.Id.durationMinus).Click += (sender, e) => Send (PebbleConstant.WorkoutTime, System.Math.Max (1, _workoutTime - 1));
			FindViewById<Button> (Resource.Id.durationPlus).Click += (sender, e) => Send (PebbleConstant.WorkoutTime, _workoutTime + 1);
			// This flips between timed and counted sets, sending 0 when the set is timed and 1
			// otherwise.
			FindViewById<Button> (Resource.Id.setType).Click += (sender, e) => Send (PebbleConstant.IsTimed, _isTimed ? 0 : 1);
			FindViewById<Button> (Resource.Id.setLengthMinus).Click += (sender, e) => SendSetLength (-1);
			FindViewById<Button> (Resource.Id.setLengthPlus).Click += (sender, e) => SendSetLength (1);
		}

		// A timed set changes by 5 seconds, a counted one by one rep.
		void SendSetLength (int direction)
		{
			// With _time 5, minus sends max(5, 0) = 5. With _reps 1, minus sends max(1, 0) = 1.
			if (_isTimed)
				Send (PebbleConstant.Duration, System.Math.Max (5, _time + 5 * direction));
			else
				Send (PebbleConstant.NbReps, System.Math.Max (1, _reps + direction));
		}

		protected override void OnConnected ()
		{
			// This asks the phone for the current settings as soon as the watch connects.
			Send (PebbleConstant.QuickSettings, 1);
		}

		protected override void OnData (IMvxPebbleDictionary data)
		{
			// A message with neither key is not a settings answer and is ignored.
			if (!data.Contains (PebbleConstant.QuickSettings) && !data.Contains (PebbleConstant.IsTimed))
				return;
			_showing = true;
			for (int i = 0; i < MuscleIds.Length; i++)
				FindViewById<CheckBox> (MuscleIds[i]).Checked = data.Long (MuscleKeys[i]) == 1;
			_isTimed = data.Long (PebbleConstant.IsTimed) == 1;
			// Missing keys read as 0.
			_workoutTime = (int)(data.Long (PebbleConstant.WorkoutTime) ?? 0);
			_time = (int)(data.Long (PebbleConstant.Duration) ?? 0);
			_reps = (int)(data.Long (PebbleConstant.NbReps) ?? 0);
			FindViewById<TextView> (Resource.Id.duration).Text = _workoutTime + " " + GetString (Resource.String.Min);
			FindViewById<Button> (Resource.Id.setType).Text = GetString (_isTimed ? Resource.String.Time : Resource.String.Reps);
			FindViewById<TextView> (Resource.Id.setLength).Text = _isTimed ? _time + " " + GetString (Resource.String.Sec) : _reps.ToString ();
			// This is reset only after every widget is set, so the checkbox events raised above
			// were all suppressed.
			_showing = false;
		}
	}
}
