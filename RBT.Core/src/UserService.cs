/*
 * Handles user setup, converts and formats weights between the stored pounds and the user's unit
 * system, and passes reload, save-state and restore calls on to the band, exercise, custom workout
 * and completed workout services in a fixed order. The workout service also takes part in saving
 * and restoring state.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace RBT.Core
{
	public class UserService : BaseUserService<User>,IUserService
	{
		protected override async Task OnSetup()
		{
			// When TransferData reports true, band and exercise setup is skipped.
			if (await Mvx.GetSingleton<Legacy.IRepository> ().TransferData ())
				return;
			await Mvx.Resolve<IBandService> ().Setup ();
			await Mvx.Resolve<IExerciseService> ().Setup ();
		}

		public string CurrentUnitSystemStr
		{
			get {
				return User.CurrentUnitSystem == UnitSystem.Metric ? Strings.kgs : Strings.lbs;
			}
		}

		public string WeightStr
		{
			get {
				return Weight + " " + CurrentUnitSystemStr;
			}
		}

		public int Weight
		{
			get
			{
				// Stored pounds are converted to the display unit and rounded to a whole number:
				// 150 lbs reads as 68 in metric.
				return (int)System.Math.Round(GetWeightFromLbs (User.Weight), 0);
			}
			set
			{
				User.Weight = GetWeightInLbs(value);
			}
		}
			
		public float GetWeightInLbs(float weight)
		{
			if (User.CurrentUnitSystem != UnitSystem.Metric)
				return weight;
			return weight * 2.20462f;
		}

		public float GetWeightFromLbs(float weight)
		{
			if (User.CurrentUnitSystem != UnitSystem.Metric)
				return weight;
			return weight * 0.453592f;
		}

		public string GetWeightStr(float weight)
		{
			return RoundWeightStr (GetWeightFromLbs (weight)) + " " + CurrentUnitSystemStr;
		}

		/// <summary>
		/// In metric each bound is first rounded to the nearest 0.5. For 5 and 7 lbs, 2.26796
		/// becomes 2.5 and 3.175144 becomes 3, shown as "2.5-3" plus the unit string. With
		/// IsBand1Measure the average 2.75 is shown as "3". In imperial the result is "5-7".
		/// </summary>
		public string BandWeightStr(double minWeight, double maxWeight)
		{
			var minW = minWeight;
			var maxW = maxWeight;
			if (User.CurrentUnitSystem == UnitSystem.Metric)
			{
				minW = RoundWeight (minWeight * 0.453592);
				maxW = RoundWeight (maxWeight * 0.453592);
			}
			if (User.IsBand1Measure)
				return RoundWeightStr ((minW + maxW) / 2.0) + " " + CurrentUnitSystemStr;
			return RoundWeightStr (minW) + "-" + RoundWeightStr (maxW) + " " + CurrentUnitSystemStr;
		}

		private double RoundWeight(double weight)
		{
			if (User.CurrentUnitSystem == UnitSystem.Metric)
				return System.Math.Round(System.Math.Round (weight / 0.5) * 0.5, 1);
			return (int)System.Math.Round (weight);
		}

		private string RoundWeightStr(double weight)
		{
			if (User.CurrentUnitSystem == UnitSystem.Metric)
				return RoundWeight (weight).ToString ("#.#");
			return ((int)System.Math.Round (weight)).ToString ();
		}

		protected override async Task ReloadData(bool pull, bool wait)
		{
			// When waiting, the reloads run one after another behind a loading indicator that the
			// finally block hides even if a reload throws. Items are reloaded before their parent
			// workouts.
			if (wait)
			{
				UserDialogs.Instance.ShowLoading (Strings.Loading);
				try
				{
					await Mvx.Resolve<IBandService>().Reload(pull);
					await Mvx.Resolve<IExerciseService>().Reload(pull);
					await Mvx.Resolve<ICustomWorkoutItemService>().Reload(pull);
					await Mvx.Resolve<ICustomWorkoutService>().Reload(pull);
					await Mvx.Resolve<ICompletedWorkoutItemService>().Reload(pull);
					await Mvx.Resolve<ICompletedWorkoutService>().Reload(pull);
					// If a pull still leaves no exercises, the exercise service's Setup runs.
					if (pull && Mvx.Resolve<IExerciseService>().All.Count == 0) {
						await Mvx.Resolve<IExerciseService>().Setup();
					}
				}
				finally
				{
					UserDialogs.Instance.HideLoading ();
				}
			}
			else
			{
				// When not waiting, all six reloads are started without being awaited, so the
				// order in which they finish is not fixed.
				Mvx.Resolve<IBandService>().Reload(pull).Forget();
				Mvx.Resolve<IExerciseService>().Reload(pull).Forget();
				Mvx.Resolve<ICustomWorkoutItemService>().Reload(pull).Forget();
				Mvx.Resolve<ICustomWorkoutService>().Reload(pull).Forget();
				Mvx.Resolve<ICompletedWorkoutItemService>().Reload(pull).Forget();
				Mvx.Resolve<ICompletedWorkoutService>().Reload(pull).Forget();
			}
		}

		public override void SaveStateToBundle(IMvxBundle bundle)
		{
			Mvx.Resolve<IBandService>().SaveStateToBundle(bundle);
			Mvx.Resolve<IExerciseService>().SaveStateToBundle(bundle);
			Mvx.Resolve<ICustomWorkoutItemService>().SaveStateToBundle(bundle);
			Mvx.Resolve<ICustomWorkoutService>().SaveStateToBundle(bundle);
			Mvx.Resolve<ICompletedWorkoutItemService>().SaveStateToBundle(bundle);
			Mvx.Resolve<ICompletedWorkoutService>().SaveStateToBundle(bundle);
			Mvx.Resolve<IWorkoutService>().SaveStateToBundle(bundle);
		}

		public override void ReloadFromBundle(IMvxBundle state)
		{
			// IsRestoring marks the span in which the seven services read their state from the
			// bundle.
			IsRestoring = true;
			Mvx.Resolve<IBandService>().ReloadFromBundle(state);
			Mvx.Resolve<IExerciseService>().ReloadFromBundle(state);
			Mvx.Resolve<ICustomWorkoutItemService>().ReloadFromBundle(state);
			Mvx.Resolve<ICustomWorkoutService>().ReloadFromBundle(state);
			Mvx.Resolve<ICompletedWorkoutItemService>().ReloadFromBundle(state);
			Mvx.Resolve<ICompletedWorkoutService>().ReloadFromBundle(state);
			Mvx.Resolve<IWorkoutService>().ReloadFromBundle(state);
			IsRestoring = false;
		}
	}
}
