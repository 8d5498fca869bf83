/*
 * Defines the app-wide settings with their defaults, and a service that creates three settings
 * objects, each under its own file name, through CreateSettings from BaseSettingsService. The
 * service properties have only getters and are set once in the constructor. Callers change the
 * objects' fields in place rather than replacing them.
 */
using Ralsavik.Core;

namespace RBT.Core.Legacy
{
	public class Settings
	{
		public bool IsFirstUse { get; set; }
		public bool IsChartInitialized { get; set; }
		public bool IsOneSidedInitialized { get; set; }
		public bool HasDoorAnchor { get; set; }
		public bool HasAnkleStrap { get; set; }
		public int MaxStackBands { get; set; }
		public int DefaultRestTime { get; set; }
		public int AddTimeChangingBands { get; set; }
		public int AddTimeChangingPosition { get; set; }
		public float Weight { get; set; }
		public bool IsProEdition { get; set; }
		public float MinDefaultWeight { get; set; }
		public float MaxDefaultWeight { get; set; }
		public UnitSystem CurrentUnitSystem{ get; set; }
		public int TimeToChangeSides { get; set; }

		/// <summary>
		/// Defaults: imperial units, at most three stacked bands, 30 of rest, 10 added for a band
		/// change, a position change and a side change, weight 150, and a default band range of 2
		/// to 4.
		/// </summary>
		public Settings ()
		{
			HasDoorAnchor = true;
			HasAnkleStrap = true;
			IsFirstUse = true;
			IsChartInitialized = false;
			IsOneSidedInitialized = false;
			IsProEdition = false;
			MaxStackBands = 3;
			DefaultRestTime = 30;
			AddTimeChangingBands = 10;
			AddTimeChangingPosition = 10;
			CurrentUnitSystem = UnitSystem.Imperial;
			Weight = 150;
			MinDefaultWeight = 2;
			MaxDefaultWeight = 4;
			TimeToChangeSides = 10;
		}
	}

	public class SettingsService : BaseSettingsService, ISettingsService
	{
		public Settings Settings {
			get;
		}

		public QuickWorkoutSettings QuickWorkoutSettings {
			get;
		}

		public CustomWorkoutItemSettings WorkoutItemSettings {
			get;
		}

		public SettingsService ()
		{
			// Each file name is fixed here, so renaming one points its settings at another name.
			Settings = CreateSettings<Settings> ("Settings.txt");
			QuickWorkoutSettings = CreateSettings<QuickWorkoutSettings> ("QWSetting.txt");
			WorkoutItemSettings = CreateSettings<CustomWorkoutItemSettings> ("CustomWorkoutItemSetting.txt");
        }
	}
}
