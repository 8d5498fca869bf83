/*
 * Holds the watch app's resource ids as constants grouped by kind: drawables, view ids, layouts
 * and strings. The watch activities pass them to SetContentView, FindViewById, GetString and
 * SetImageResource. Each class is partial, so more ids of a kind can be declared elsewhere in the
 * same namespace without editing this file.
 */
namespace RBT.Wear
{
	/// <summary>
	/// The watch app's resource ids: the phone app's value (RBT.Droid.Resource) where the same name
	/// and kind exists there, otherwise a fresh unused one.
	/// </summary>
	public partial class Resource
	{
		public partial class Drawable
		{
			/// <summary>
			/// Icons of the three home-screen rows, which MenuAdapter sets for positions 0, 1 and 2
			/// in this order.
			/// </summary>
			public const int custom_workout = 2130837517;
			public const int icon = 2130837511;
			public const int quick_workout = 2130837518;
			public const int settings = 2130837516;
		}

		public partial class Id
		{
			/// <summary>
			/// The WearableListView that MainActivity fills with MenuAdapter and listens to for
			/// clicks.
			/// </summary>
			public const int activitymainListView1 = 2131755314;
			public const int arms = 2131755257;
			public const int back = 2131755259;
			public const int band1 = 2131755315;
			public const int band2 = 2131755316;
			public const int band3 = 2131755317;
			public const int chest = 2131755277;
			public const int core = 2131755279;
			public const int count = 2131755318;
			public const int customList = 2131755319;
			public const int duration = 2131755320;
			public const int durationMinus = 2131755321;
			public const int durationPlus = 2131755322;
			public const int endText = 2131755323;
			public const int exercise = 2131755282;
			/// <summary>
			/// ItemViewHolder looks up the image and name ids inside each inflated list_item row,
			/// so both must belong to that layout.
			/// </summary>
			public const int image = 2131755086;
			public const int legs = 2131755284;
			public const int name = 2131755289;
			public const int resistance = 2131755324;
			public const int select = 2131755325;
			public const int setLength = 2131755302;
			public const int setLengthMinus = 2131755326;
			public const int setLengthPlus = 2131755327;
			public const int setType = 2131755303;
			public const int shoulders = 2131755304;
			/// <summary>
			/// QuickActivity's button; tapping it sends StartQuick with value 1 and closes the
			/// screen.
			/// </summary>
			public const int start = 2131755047;
			public const int state = 2131755328;
			public const int status = 2131755329;
		}

		public partial class Layout
		{
			public const int activity_custom = 2130903153;
			public const int activity_main = 2130903154;
			public const int activity_quick = 2130903155;
			public const int activity_settings = 2130903156;
			public const int activity_workout = 2130903157;
			/// <summary>
			/// MenuAdapter.OnCreateViewHolder inflates this layout once per home-screen row.
			/// </summary>
			public const int list_item = 2130903158;
		}

		public partial class String
		{
			public const int Arms = 2131361968;
			public const int Back = 2131361969;
			public const int Chest = 2131361994;
			public const int Core = 2131362003;
			public const int GetReady = 2131362036;
			public const int GO = 2131362037;
			public const int Legs = 2131362051;
			/// <summary>
			/// Row labels for home-screen positions 0 to 2, read through Resources.GetString.
			/// </summary>
			public const int MainListCustom = 2131362153;
			public const int MainListQuickWorkout = 2131362154;
			public const int MainListSettings = 2131362155;
			public const int Min = 2131362061;
			public const int Minus = 2131362156;
			public const int Plus = 2131362157;
			public const int QuickHint = 2131362158;
			public const int Reps = 2131362092;
			public const int Rest = 2131362095;
			public const int Sec = 2131362160;
			public const int Select = 2131362161;
			public const int SetLength = 2131362107;
			public const int Shoulders = 2131362112;
			public const int Start = 2131362117;
			public const int Time = 2131362122;
			public const int Type = 2131362126;
			public const int WorkoutTime = 2131362140;
		}
	}
}
