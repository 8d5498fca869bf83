/*
 * Stored user profile holding equipment flags, timing defaults, body weight, band defaults and
 * quick and custom workout settings, with defaults set in the constructor.
 */
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Plugins;
using MvvmCross.Platform.UI;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Microsoft.WindowsAzure.Storage.Table;

namespace RBT.Core
{
	public class User:BaseUserModel
	{
		public bool IsFirstUse {get;set;}

		public bool IsChartInitialized {get;set;}
		public bool IsOneSidedInitialized {get;set;}
		public bool HasDoorAnchor {get;set;}
		public bool HasAnkleStrap {get;set;}

		public int MaxStackBands {get;set;}
		public int DefaultRestTime {get;set;}
		public int AddTimeChangingBands {get;set;}
		public int AddTimeChangingPosition {get;set;}
		/// <summary>
		/// CurrentUnitSystem is left out of storage and JSON, so this integer is its stored form;
		/// setting it converts back to the enum.
		/// </summary>
		public int CurrentUnitSystemInt { get { return (int)CurrentUnitSystem;} set { CurrentUnitSystem = (UnitSystem)value;} }

		/// <summary>
		/// Kept in pounds whatever the unit system, because UserService converts on read and write;
		/// entering 68 in metric stores about 149.9.
		/// </summary>
		public float Weight {get;set;}
		public float MinDefaultWeight {get;set;}
		public float MaxDefaultWeight {get;set;}

		[IgnoreProperty]
		[JsonIgnore]
		public UnitSystem CurrentUnitSystem { get;set;}

		public User()
		{
			HasDoorAnchor = true;
			HasAnkleStrap = true;
			IsFirstUse = true;
			IsChartInitialized = false;
			IsOneSidedInitialized = false;
			MaxStackBands = 3;
			DefaultRestTime = 30;
			AddTimeChangingBands = 10;
			AddTimeChangingPosition = 10;
			// Imperial by default, so a new user sees weights in pounds.
			CurrentUnitSystem = UnitSystem.Imperial;
			Weight = 150.0f;
			MinDefaultWeight = 2.0f;
			MaxDefaultWeight = 4.0f;
			TimeToChangeSides = 10;
			QuickWorkoutTime = 30;
			QuickIsTimed = true;
			QuickTime = 30;
			QuickNbReps = 15;
			QuickLegs = true;
			QuickCore = true;
			QuickBack = true;
			QuickChest = true;
			QuickArms = true;
			QuickShoulders = true;
			CustomIsTimed = true;
			CustomNbSets = 1;
			CustomTime = 30;
			CustomNbReps = 15;
			CustomRestBetweenSets = 30;
		}

		public int TimeToChangeSides {get;set;}
		public int QuickWorkoutTime {get;set;}
		/// <summary>
		/// WatchService also reads and writes the Quick fields, sending each bool as 1 or 0.
		/// </summary>
		public bool QuickIsTimed {get;set;}
		public int QuickTime {get;set;}
		public int QuickNbReps {get;set;}
		public bool QuickLegs {get;set;}
		public bool QuickCore {get;set;}
		public bool QuickBack {get;set;}
		public bool QuickChest {get;set;}
		public bool QuickArms {get;set;}
		public bool QuickShoulders {get;set;}
		public bool CustomIsTimed {get;set;}
		public int CustomNbSets {get;set;}
		public int CustomTime {get;set;}
		public int CustomNbReps {get;set;}
		public int CustomRestBetweenSets {get;set;}
		/// <summary>
		/// Not set in the constructor, so it starts false. When true, UserService.BandWeightStr
		/// shows one averaged weight instead of a range.
		/// </summary>
		public bool IsBand1Measure {get;set;}
	}
}
