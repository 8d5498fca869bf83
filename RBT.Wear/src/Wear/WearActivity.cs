using System;
using Android.App;
using Android.OS;
using Ralsavik.Wear;
using Ralsavik.Watch;

namespace RBT.Wear
{
	/// <summary>
	/// A watch screen linked to the phone while it is in the foreground, like MainActivity.
	/// </summary>
	public abstract class WearActivity : Activity
	{
		public AndroidWear Wear;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			Wear = new AndroidWear (this.ApplicationContext);
			Wear.DataReceived += (sender, e) => OnData (e.Data);
			Wear.OnConnect += (sender, e) => OnConnected ();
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

		protected virtual void OnConnected ()
		{
		}

		protected abstract void OnData (IMvxPebbleDictionary data);

		/// <summary>
		/// Sends one key with its value to the phone.
		/// </summary>
		protected void Send (int key, int value)
		{
			var message = Wear.NewDictionnary ();
			message.Add (key, value);
			Wear.SendData (message);
		}
	}
}
