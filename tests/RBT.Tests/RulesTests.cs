using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform;
using OxyPlot.Series;
using RBT.Core;
using RBT.Core.ViewModels;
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
				item.ExerciseId ??= Mvx.Resolve<IExerciseService>().All.First(e => !e.IsOneSided).Id;
				await workout.AddCustomWorkoutItem(item);
			}
			return workout;
		}

		[Fact]
		public void BandCombinationsStackUpToThreeOfTheDefaultBandsSortedByResistance()
		{
			var combos = Mvx.Resolve<IBandComboService>().All;
			Assert.Equal(25, combos.Count);
			Assert.Equal((2f, 4f), (combos[0].MinWeight, combos[0].MaxWeight));
			Assert.Equal((50f, 62f), (combos[24].MinWeight, combos[24].MaxWeight));
			Assert.Equal(combos.Select(c => c.AverageWeight).OrderBy(a => a), combos.Select(c => c.AverageWeight));
		}

		[Fact]
		public void TheClosestBandCombinationMayBeTheLighterOne()
		{
			var combo = Mvx.Resolve<IBandComboService>().GetClosestBandCombination(5, 7);
			Assert.Equal((4f, 6f), (combo.MinWeight, combo.MaxWeight));
		}

		[Fact]
		public async Task ACustomWorkoutAddsSetsRestsAndTheLeadInToItsTimeAndCountsCalories()
		{
			var workout = await WorkoutOf(new CustomWorkoutItem { IsTimed = true, NbSets = 3, Time = 30, RestBetweenSets = 20 });
			Assert.Equal("2:20", workout.TimeStr);
			var user = Mvx.Resolve<IUserService>().User;
			var met = workout.WorkoutItems[0].Exercise.MET;
			Assert.Equal((int)(1.5 * met * 3.5 * user.Weight * 0.453592 / 200), workout.TotalCalories);
			Assert.True(workout.TotalCalories > 0);
		}

		[Fact]
		public async Task AnAllTimedWorkoutProgressesWithTime()
		{
			var workout = await WorkoutOf(new CustomWorkoutItem { IsTimed = true, NbSets = 1, Time = 50 });
			Assert.Equal(500, workout.GetProgress(30000, 0));
		}

		[Fact]
		public void LowOrFeetMatchesLowInEitherOrder()
		{
			Assert.True(Exercise.AreSamePosition(Exercise.PositionType.Low, Exercise.PositionType.LowOrFeet));
			Assert.True(Exercise.AreSamePosition(Exercise.PositionType.LowOrFeet, Exercise.PositionType.Feet));
			Assert.False(Exercise.AreSamePosition(Exercise.PositionType.LowOrFeet, Exercise.PositionType.High));
		}

		[Fact]
		public async Task TheProgressChartPlotsTheAverageResistance()
		{
			var exercise = Mvx.Resolve<IExerciseService>().All.First(e => e.IsInChart);
			foreach (var (days, min, max) in new[] { (2, 10f, 20f), (1, 12f, 24f) })
			{
				var done = new CompletedWorkout { Name = "Done", Date = DateTime.Today.AddDays(-days) };
				await Mvx.Resolve<ICompletedWorkoutService>().Add(done);
				await Mvx.Resolve<ICompletedWorkoutItemService>().Add(new CompletedWorkoutItem { CompletedWorkoutId = done.Id, ExerciseId = exercise.Id, MinWeight = min, MaxWeight = max });
			}
			var progress = Mvx.IocConstruct<ProgressViewModel>();
			progress.Start();
			Device.Wait(() => progress.Model.Series.Count > 0);
			var series = (LineSeries)progress.Model.Series.Single();
			Assert.Equal(new[] { 15.0, 15.0, 18.0 }, series.Points.Select(p => p.Y));
		}

		[Fact]
		public async Task SavingTheUserRefreshesTheSettingsScreen()
		{
			var settings = Mvx.IocConstruct<SettingsViewModel>();
			var raised = false;
			((INotifyPropertyChanged)settings).PropertyChanged += (s, e) => raised = true;
			await Mvx.Resolve<IUserService>().SaveUser();
			Assert.True(raised);
		}
	}
}
