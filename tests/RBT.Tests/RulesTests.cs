/*
 * Checks the core rules on a freshly started device: band combinations built from the default
 * bands, the closest-combination choice, the time, calories and progress of custom workouts, and
 * position matching. The constructor starts a new device for every test, since xUnit builds one
 * instance per test. WorkoutOf stores a workout and then adds its items, so each item is added to
 * a workout that already exists in the service.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform;
using RBT.Core;
using Xunit;

namespace RBT.Tests
{
	public class RulesTests
	{
		public RulesTests()
		{
			Device.Start();
		}

		static async Task<CustomWorkout> WorkoutOf(params CustomWorkoutItem[] items)
		{
			var workout = new CustomWorkout { DefaultRestTime = 30 };
			await Mvx.Resolve<ICustomWorkoutService>().Add(workout);
			foreach (var item in items)
			{
				// ??= fills the exercise only when the item names none; it then uses the first
				// exercise that is not one-sided.
				item.ExerciseId ??= Mvx.Resolve<IExerciseService>().All.First(e => !e.IsOneSided).Id;
				await workout.AddCustomWorkoutItem(item);
			}
			return workout;
		}

		[Fact]
		public void BandCombinationsStackUpToThreeOfTheDefaultBandsSortedByResistance()
		{
			var combos = Mvx.Resolve<IBandComboService>().All;
			// Five default bands, stacked up to three at a time, give C(5,1) + C(5,2) + C(5,3) = 5
			// + 10 + 10 = 25 combinations. The lightest is a single 2-4 band and the heaviest is a
			// three-band stack at 50-62.
			Assert.Equal(25, combos.Count);
			Assert.Equal((2f, 4f), (combos[0].MinWeight, combos[0].MaxWeight));
			Assert.Equal((50f, 62f), (combos[24].MinWeight, combos[24].MaxWeight));
			Assert.Equal(combos.Select(c => c.AverageWeight).OrderBy(a => a), combos.Select(c => c.AverageWeight));
		}

		[Fact]
		public void TheClosestBandCombinationMayBeTheLighterOne()
		{
			// The target 5-7 averages 6, and the chosen 4-6 combination averages 5, below the
			// target.
			var combo = Mvx.Resolve<IBandComboService>().GetClosestBandCombination(5, 7);
			Assert.Equal((4f, 6f), (combo.MinWeight, combo.MaxWeight));
		}

		[Fact]
		public async Task WithoutBandsThereIsNoClosestCombination()
		{
			var bands = Mvx.Resolve<IBandService>();
			foreach (var band in bands.All.ToList())
				await bands.Delete(band);
			// With every band deleted there are no combinations, and the lookup gives null instead
			// of throwing.
			Assert.Null(Mvx.Resolve<IBandComboService>().GetClosestBandCombination(5, 7));
		}

		[Fact]
		public async Task ACustomWorkoutAddsSetsRestsAndTheLeadInToItsTimeAndCountsCalories()
		{
			var workout = await WorkoutOf(new CustomWorkoutItem { IsTimed = true, NbSets = 3, Time = 30, RestBetweenSets = 20 });
			// 3 sets of 30 s make 90 s, and the two 20 s rests between them add 40 s. That is 130
			// s, so the 2:20 total (140 s) leaves 10 s for the lead-in.
			Assert.Equal("2:20", workout.TimeStr);
			// 1.5 minutes at MET 3 (4-6 lbs) for 150 lbs: 1.5 * 3 * 3.5 * 68.04 / 200 = 5.36.
			Assert.Equal(5, workout.TotalCalories);
			// At 20-30 lbs, MET 7.5 gives 13, whichever unit is shown.
			var exercise = workout.WorkoutItems[0].Exercise;
			(exercise.MinWeight, exercise.MaxWeight) = (20, 30);
			Mvx.Resolve<IUserService>().User.CurrentUnitSystem = UnitSystem.Metric;
			Assert.Equal(13, workout.TotalCalories);
		}

		[Fact]
		public async Task AnAllTimedWorkoutProgressesWithTime()
		{
			var workout = await WorkoutOf(new CustomWorkoutItem { IsTimed = true, NbSets = 1, Time = 50 });
			// One 50 s set plus the 10 s lead-in makes 60 s. Read as milliseconds, 30000 is half
			// of that, which gives 500 on a scale of 1000.
			Assert.Equal(500, workout.GetProgress(30000, 0));
		}

		[Fact]
		public void LowOrFeetMatchesLowInEitherOrder()
		{
			// LowOrFeet counts as the same position as Low and as Feet, whichever argument it is
			// passed as, but not as High.
			Assert.True(Exercise.AreSamePosition(Exercise.PositionType.Low, Exercise.PositionType.LowOrFeet));
			Assert.True(Exercise.AreSamePosition(Exercise.PositionType.LowOrFeet, Exercise.PositionType.Feet));
			Assert.False(Exercise.AreSamePosition(Exercise.PositionType.LowOrFeet, Exercise.PositionType.High));
		}
	}
}
