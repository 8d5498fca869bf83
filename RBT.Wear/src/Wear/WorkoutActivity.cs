/*
 * Shows the phone's workout messages and streams accelerometer readings back. Readings are
 * collected only between OnResume and OnPause. Every 20th reading flushes the buffer as one
 * message. OnData either shows the end text or, for ShowWorkout messages, updates the state,
 * count, exercise, resistance and colored bands.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ralsavik.Watch;
using RBT.Core;

namespace RBT.Wear
{
	/// <summary>
	/// Shows the running workout the phone sends each second, vibrates when asked, and sends the
	/// accelerometer (20 samples a message, as doubles under 100 + 3i, 101 + 3i, 102 + 3i) and the
	/// select press back.
	/// </summary>
	[Activity (Label = "Workout")]
	public class WorkoutActivity : WearActivity, ISensorEventListener
	{
		const int SamplesPerMessage = 20;
		/// <summary>
		/// This is indexed by the State value, which must be 0, 1 or 2. Any other value, or a
		/// missing State, throws in OnData.
		/// </summary>
		static readonly int[] StateTexts = { Resource.String.GetReady, Resource.String.GO, Resource.String.Rest };
		/// <summary>
		/// This is a parallel array: band i takes its color from ColorKeys[i].
		/// </summary>
		static readonly int[] BandIds = { Resource.Id.band1, Resource.Id.band2, Resource.Id.band3 };
		static readonly int[] ColorKeys = { PebbleConstant.Color1, PebbleConstant.Color2, PebbleConstant.Color3 };

		readonly List<IList<float>> _samples = new List<IList<float>> ();
		SensorManager _sensors;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.activity_workout);
			// The select press is sent under ButtonPress as the enum's integer value.
			FindViewById<Button> (Resource.Id.select).Click += (sender, e) => Send (PebbleConstants.ButtonPress, (int)PebbleConstants.Button.Select);
			_sensors = (SensorManager)GetSystemService (SensorService);
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			// Registered on every resume at game rate. Readings then arrive in OnSensorChanged.
			_sensors.RegisterListener (this, _sensors.GetDefaultSensor (SensorType.Accelerometer), SensorDelay.Game);
		}

		protected override void OnPause ()
		{
			// Unregistered before pausing, so no readings arrive while the activity is hidden.
			// Readings already buffered wait in _samples until the buffer fills.
			_sensors.UnregisterListener (this);
			base.OnPause ();
		}

		protected override void OnData (IMvxPebbleDictionary data)
		{
			// An end message only changes the end text and skips the workout fields.
			if (data.Contains (PebbleConstant.WorkoutEnd))
			{
				FindViewById<TextView> (Resource.Id.endText).Text = data.String (PebbleConstant.WorkoutEnd);
				return;
			}
			if (!data.Contains (PebbleConstant.ShowWorkout))
				return;
			// The key's presence asks for a vibration; its value is always 0.
			if (data.Contains (PebbleConstant.Vibrate))
				((Vibrator)GetSystemService (VibratorService)).Vibrate (500);
			// A missing CurrentCount shows as an empty string.
			FindViewById<TextView> (Resource.Id.state).Text = GetString (StateTexts[(int)data.Long (PebbleConstant.State)]);
			FindViewById<TextView> (Resource.Id.count).Text = data.Long (PebbleConstant.CurrentCount).ToString ();
			FindViewById<TextView> (Resource.Id.exercise).Text = data.String (PebbleConstant.ExerciseName);
			FindViewById<TextView> (Resource.Id.resistance).Text = data.String (PebbleConstant.Resistance);
			for (int i = 0; i < BandIds.Length; i++)
			{
				var band = FindViewById (BandIds[i]);
				// With NumBands 2, bands 0 and 1 show and band 2 is gone. If NumBands is missing,
				// the lifted comparison with null is false, so every band is gone.
				band.Visibility = i < data.Long (PebbleConstant.NumBands) ? ViewStates.Visible : ViewStates.Gone;
				// A missing color reads as 0.
				band.SetBackgroundColor (new Color ((int)(data.Long (ColorKeys[i]) ?? 0)));
			}
		}

		public void OnSensorChanged (SensorEvent e)
		{
			_samples.Add (e.Values);
			if (_samples.Count < SamplesPerMessage)
				return;
			var message = Wear.NewDictionnary ();
			// Sample i's x, y and z go to keys 100 + 3i, 101 + 3i and 102 + 3i. Sample 0 uses 100
			// to 102 and sample 19 uses 157 to 159. The floats widen to the double overload of
			// Add.
			for (int i = 0; i < SamplesPerMessage; i++)
			{
				message.Add (100 + i * 3, _samples[i][0]);
				message.Add (101 + i * 3, _samples[i][1]);
				message.Add (102 + i * 3, _samples[i][2]);
			}
			// The buffer is cleared before sending, so the next message starts from an empty
			// buffer.
			_samples.Clear ();
			Wear.SendData (message);
		}

		public void OnAccuracyChanged (Sensor sensor, SensorStatus accuracy)
		{
		}
	}
}
