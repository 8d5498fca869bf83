/*
 * Defines the exercise model: type and position are stored as plain ints (IntType, IntPosition)
 * and exposed as enums that JSON and table storage skip. Display values are derived on read: the
 * name follows the current language, image URLs fall back to Id-based paths, and the band
 * combination and its text come from a service singleton. The MET estimate comes from the weight
 * range. The chart flag is toggled through a command that raises PropertyChanged.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Microsoft.WindowsAzure.Storage.Table;
using System.ComponentModel;
using Ralsavik.Core;

namespace RBT.Core
{
	public class Exercise : BasePrivateModel, INotifyPropertyChanged
	{
		private const double BaseMET = 3.0;

		public int IntType { get; set; }

		public int IntPosition { get; set; }

		public bool NeedsAnkleStrap { get; set; }

		public float MinWeight { get; set; }

		public float MaxWeight { get; set; }

		public bool IsInChart { get; set; }

		/// <summary>
		/// Resolves the singleton on every read, so IBandComboService must be registered with Mvx
		/// before BandCombination or Text is used.
		/// </summary>
		public BandCombination BandCombination => 
			Mvx.GetSingleton<IBandComboService>().GetClosestBandCombination(MinWeight, MaxWeight);

		public int Rating { get; set; }

		/// <summary>
		/// Only IntType is persisted; an int outside the enum range still casts without error.
		/// </summary>
		[JsonIgnore, IgnoreProperty]
		public ExerciseType Type
		{
			get { return (ExerciseType)IntType; }
			set { IntType = (int)value; }
		}

		public bool IsOneSided { get; set; }

		public string NameFr {get;set;}
		public string NameEn {get;set;}

		public string SmallImageUrl { get; set; }
		public string BigImageUrl { get; set; }

		public string SmallImage {
			get
			{
				if (!string.IsNullOrEmpty (SmallImageUrl))
					return SmallImageUrl;
					// Used when SmallImageUrl is null or empty; the Id plus "_a" names the small
					// image and "_b" the big one.
					return "https://storage.example/images/" + Id + "_a.png";
			}
		}
		public string BigImage {
			get
			{
				if (!string.IsNullOrEmpty (BigImageUrl))
					return BigImageUrl;
				return "https://storage.example/images/" + Id + "_b.png";
			}
		}

		[JsonIgnore, IgnoreProperty]
		public PositionType Position
		{
			get { return (PositionType)IntPosition; }
			set { IntPosition = (int)value; }
		}

		/// <summary>
		/// Names are listed in the same order as the enum members, so the int value of a member
		/// indexes its name.
		/// </summary>
		public static string[] ExerciseTypeResName = {
			"Legs",
			"Core",
			"Back",
			"Chest",
			"Arms",
			"Shoulders"
		};

		public static string[] ExercisePosResName = {
			"LowOrFeet",
			"Feet",
			"Low",
			"Medium",
			"High",
		};

		public string Name
		{
			get
			{
				// Any language other than "en", including null, falls back to the French name.
				if (Strings.Language == "en")
					return NameEn;
				return NameFr;
			}
		}

		public double MET
		{
			get
			{
				double weight = (MinWeight + MaxWeight) / 2.0;
				// MET runs from 3 to 12, because the load factor is clamped to 1..4. For example,
				// loads 30 and 50 give a midpoint of 40, so 40/10 = 4 and MET is 12. Loads are
				// stored in pounds, so the unit shown does not change it.
				return BaseMET * Math.Min(4, Math.Max(1, weight / 10));
            }
		}

		public string Text
		{
			get
			{
				return BandCombination.Text;
			}
		}


		/// <summary>
		/// LowOrFeet matches Low or Feet in either order.
		/// </summary>
		public static bool AreSamePosition(PositionType positionType1, PositionType positionType2)
		{
			if (positionType1 == positionType2)
				return true;
			// Swaps the arguments so the check below handles both orders, e.g. (LowOrFeet, Low)
			// becomes (Low, LowOrFeet) and returns true; two LowOrFeet values already matched
			// above, so this recursion cannot loop.
			if (positionType1 == PositionType.LowOrFeet)
				return AreSamePosition(positionType2, positionType1);
			if (positionType2 == PositionType.LowOrFeet)
			{
				if (positionType1 == PositionType.Low ||
				    positionType1 == PositionType.Feet
				   )
					return true;
			}
			return false;
		}

		public enum ExerciseType
		{
			Legs,
			Core,
			Back,
			Chest,
			Arms,
			Shoulders
		}

		public enum PositionType
		{
			LowOrFeet,
			Feet,
			Low,
			Medium,
			High
		}

		public Exercise ()
		{
			Type = ExerciseType.Arms;
			Position = PositionType.Medium;
			MinWeight = 5.0f;
			MaxWeight = 7.0f;
			NeedsAnkleStrap = false;
			IsInChart = true;
			Rating = 3;
		}

		public Exercise ShallowCopy(){
			return (Exercise)this.MemberwiseClone ();
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			// The exact-type test sends subclasses and other types to reference equality; plain
			// Exercises compare by Id only, matching GetHashCode.
			if (obj.GetType() != typeof(Exercise))
				return this == obj;
			return ((obj as Exercise).Id == Id);
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		public override string ToString()
		{
			return Name;
		}

		public IMvxCommand InvertChart {
			get {
				// A new command object is created on each read.
				return new MvxCommand(DoInvertChart);
			}
		}

		void DoInvertChart()
		{
			IsInChart = !IsInChart;
			// Only this toggle notifies listeners; the auto-properties never raise
			// PropertyChanged.
			RaisePropertyChanged("IsInChart");
		}

		public event PropertyChangedEventHandler PropertyChanged;

		void RaisePropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public string PositionText{
			get{
				switch (Position) {
				case PositionType.LowOrFeet:
					return Strings.LowOrFeetEx;
				case PositionType.Low:
					return Strings.LowEx;
				case PositionType.Feet:
					return Strings.FeetEx;
				case PositionType.Medium:
					return Strings.MediumEx;
				case PositionType.High:
					return Strings.HighEx;
				}
				// Reached only for int values outside the declared positions.
				return "";
			}
		}
	}
}
