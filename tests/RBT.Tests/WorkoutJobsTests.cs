/*
 * Drives the phone app's custom-workout, quick-workout, running-workout and end screens through a
 * fresh device host for each test. Each test seeds or builds workouts, then taps, types and waits
 * through the host, and reads back the screen dump, the toolbar title or the stored service data.
 * The constructor shortens the shared static `Host.Settle` before the device starts, and `Dispose`
 * pauses any workout and restores `Settle`, so each test leaves nothing running or shortened.
 * `Set` bundles the tap, number and ok steps that numeric settings use.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AndroidHost;
using Android.Support.V7.Widget;
using MvvmCross.Platform;
using RadialProgress;
using RBT.Core;
using Xunit;

namespace RBT.Tests
{
	// Jobs 2-7 of the phone app driven through the host: custom workouts, their editors, quick workout, a running workout, its end.
	public class WorkoutJobsTests : IDisposable
	{
		/// <summary>
		/// Every UI command and screen read in a test goes through this one host, started fresh for
		/// that test.
		/// </summary>
		readonly Host H;

		public WorkoutJobsTests()
		{
			// A running workout keeps posting; commands return soon after, so short phases can be seen.
			Host.Settle = TimeSpan.FromMilliseconds(300);
			H = Device.Start().Host;
		}

		public void Dispose()
		{
			// A workout left running (a failed test) would tick on into the next test's device.
			Mvx.Resolve<IWorkoutService>().IsPaused = true;
			// `Settle` is static, so it is set back here rather than left at 300 ms for whatever
			// runs next.
			Host.Settle = TimeSpan.FromSeconds(2);
		}

		/// <summary>
		/// `First` throws if no exercise has the requested sidedness, so a test fails here rather
		/// than later.
		/// </summary>
		static Exercise AnExercise(bool oneSided) => Mvx.Resolve<IExerciseService>().All.First(e => e.IsOneSided == oneSided);

		/// <summary>
		/// Returns null when no workout has the name, which the delete check relies on; with
		/// duplicate names the first match wins.
		/// </summary>
		static CustomWorkout Stored(string name) => Mvx.Resolve<ICustomWorkoutService>().All.FirstOrDefault(w => w.Name == name);

		/// <summary>
		/// Stores the workout through the service first, then adds each item to it in order. An
		/// item gets the first two-sided exercise only when it has no `ExerciseId`, so the
		/// one-sided id given at seed time is kept.
		/// </summary>
		static async Task<CustomWorkout> Seed(string name, params CustomWorkoutItem[] items)
		{
			var workout = new CustomWorkout { Name = name };
			await Mvx.Resolve<ICustomWorkoutService>().Add(workout);
			foreach (var item in items)
			{
				item.ExerciseId ??= AnExercise(false).Id;
				await workout.AddCustomWorkoutItem(item);
			}
			return workout;
		}

		string Title => ((Toolbar)H.Find("toolbar")).Title;

		float Counter => ((RadialProgressView)H.Find("rpCounter")).Value;

		/// <summary>
		/// The row opens a number dialog; its value is only committed once "ok" is pressed.
		/// </summary>
		void Set(string row, int value)
		{
			H.Tap(row);
			H.Number(value);
			H.Dialog("ok");
		}

		[Fact]
		public async Task TheListShowsEachWorkoutItsStartScreenItsItemsAndGoOnAnEmptyOneAsks()
		{
			await Seed("Arms", new CustomWorkoutItem { IsTimed = true, NbSets = 1, Time = 30 }, new CustomWorkoutItem { IsTimed = true, NbSets = 2, Time = 30 });
			await Seed("Empty");
			var screen = H.Screen();
			// Row numbering follows seed order, and `Row(..., 1)` opens the row shown as "1.".
			Assert.Contains("1. Arms | 2 exercises | 1:40 | ", screen);
			Assert.Contains("2. Empty | 0 exercise | 0:00 | ", screen);
			H.Row("listview", 1);
			Assert.Equal("Arms", Title);
			Assert.Contains("2. 0:00 | Front Raise | 2x0:30", H.Screen());
			H.Back();
			H.Row("listview", 2);
			H.Tap("btnGo");
			// An empty workout cannot start: Go asks first, and "No" leaves the user on its start
			// screen.
			Assert.Contains("dialog \"No exercises\"", H.Screen());
			H.Dialog("No");
			Assert.Equal("Empty", Title);
		}

		[Fact]
		public void ACustomWorkoutIsCreatedRenamedGivenItemsReorderedTimedAndDeleted()
		{
			H.Tap("btnAdd");
			H.Tap("name");
			H.Text("Legs");
			H.Dialog("ok");
			H.Tap("btnAdd");
			H.Back();
			H.Tap("btnAdd");
			H.Tap("exercise");
			H.Row("listview", 2);
			H.Back();
			// A long press selects the third row, and two moves bring it to the top still
			// selected, so "Delete" removes it and only Front Raise is stored.
			H.Long("simpleExpandableListView", 2);
			H.Menu("Move up");
			H.Menu("Move up");
			Assert.Contains("1. Lateral Raise | 0:30 (selected)", H.Screen());
			H.Menu("Delete");
			H.Menu("Settings");
			Set("defaultRestTime", 5);
			H.Back();
			// Read from the service after leaving the editor, so this checks persisted values, not
			// just the screen.
			var workout = Stored("Legs");
			Assert.Equal(5, workout.DefaultRestTime);
			Assert.Equal(new[] { "Front Raise" }, workout.WorkoutItems.Select(i => i.Exercise.Name));
			H.Tap("btnDeleteWorkout");
			H.Dialog("Yes");
			Assert.Null(Stored("Legs"));
			Assert.Equal("Custom workouts", Title);
			// Recreating the activity after a delete must keep the list screen.
			H.Rotate();
			Assert.Equal("Custom workouts", Title);
		}

		[Fact]
		public void AWorkoutItemTakesItsExerciseSetTypeSetsLengthRestAndSideChange()
		{
			H.Tap("btnAdd");
			H.Tap("btnAdd");
			H.Tap("exercise");
			H.Row("listview", 3);
			Set("timeToChangeSides", 4);
			H.Back();
			H.Menu("Settings");
			// The first item keeps 4 while the next item gets 6, as asserted below. This shows
			// that the workout-level value seeds only items added later.
			Set("timeToChangeSides", 6);
			H.Back();
			H.Tap("btnAdd");
			H.Tap("exercise");
			H.Row("listview", 3);
			H.Tap("setType");
			// Choice 1 makes the set reps-based; `IsTimed` is asserted false below.
			H.Choose(1);
			H.Tap("nbSets");
			// Zero sets is rejected with a `CommandException` and the dialog stays open, so 3 can
			// still be entered.
			Assert.Throws<CommandException>(() => H.Number(0));
			H.Number(3);
			H.Dialog("ok");
			Set("setLength", 12);
			Set("restBetweenSets", 5);
			Assert.Contains("setLength TextSetting Text=\"Set length\" Value=\"12 reps\"", H.Screen());
			H.Back();
			Assert.Contains("2. 0:30 | Rotator Cuff External Rotation | 3x12", H.Screen());
			var items = Stored(Strings.NewWorkout).WorkoutItems;
			Assert.Equal((4, 6), (items[0].TimeToChangeSides, items[1].TimeToChangeSides));
			Assert.Equal(("Rotator Cuff External Rotation", false, 3, 12, 5), (items[1].Exercise.Name, items[1].IsTimed, items[1].NbSets, items[1].NbReps, items[1].RestBetweenSets));
		}

		[Fact]
		public void AQuickWorkoutNeedsAMuscleGroupAndStartsWithItsSettings()
		{
			H.Drawer("Quick workout");
			foreach (var group in new[] { "arms", "legs", "core", "back", "chest", "shoulders" })
				H.Check(group);
			H.Tap("btnGo");
			Assert.Contains("dialog \"No muscle group\"", H.Screen());
			H.Dialog("ok");
			H.Check("legs");
			Set("workoutTime", 2);
			H.Tap("setType");
			H.Choose(1);
			Set("setLength", 5);
			H.Tap("btnGo");
			Assert.Contains("Get ready", H.Screen());
			var quick = Mvx.Resolve<IWorkoutService>().QuickWorkout;
			Assert.All(quick.GetItems(), i => Assert.Equal((Exercise.ExerciseType.Legs, false, 5), (i.Exercise.Type, i.IsTimed, i.NbReps)));
			// Ended so the quick workout does not keep running after the test.
			H.Menu("End");
		}

		[Fact]
		public async Task AWorkoutRunsItsCountdownSetsRestsAndSidesAndAsksBeforeLeaving()
		{
			// With 100 reps the first item waits for a tap to end each set. The second item is
			// one-sided and timed at 1 s for three sets, with 2 s to change sides.
			await Seed("Run", new CustomWorkoutItem { IsTimed = false, NbSets = 2, NbReps = 100, RestBetweenSets = 1 },
				new CustomWorkoutItem { ExerciseId = AnExercise(true).Id, IsTimed = true, NbSets = 3, Time = 1, TimeToChangeSides = 2 });
			H.Row("listview", 1);
			H.Tap("btnGo");
			Assert.Contains("Get ready", H.Screen());
			H.Wait(10);
			Assert.Contains("Set 1 of 2", H.Screen());
			// Tapping the counter finishes a reps set; a ping sounds and the 1 s rest begins.
			H.Tap("rpCounter");
			var screen = H.Screen();
			Assert.Contains("\"Rest\"", screen);
			Assert.Contains("sound: ping", screen);
			H.Wait(1);
			screen = H.Screen();
			Assert.Contains("Set 2 of 2", screen);
			Assert.Contains("progress ProgressBar 200/1000", screen);
			Assert.DoesNotContain("menu: 0 cal", screen);
			Assert.Matches("^0:0[1-9]$", Title);
			H.Back();
			Assert.Contains("Do you want to end this workout?", H.Screen());
			H.Dialog("No");
			// Ends set 2, moving on to the one-sided item's left side.
			H.Tap("rpCounter");
			Assert.Contains(" - Left side", H.Screen());
			Device.Wait(() => H.Screen().Contains("Set 1 of 3"));
			Device.Wait(() => H.Screen().Contains("Coming up: Right side"));
			H.Rotate();
			// Timing decides whether set 1 or 2 is showing after the rotation, hence the pattern.
			Assert.Matches("Set [12] of 3", H.Screen());
			Device.Wait(() => Title == Strings.WorkoutFinished);
			H.Rotate();
			Assert.Contains("You worked out for 0:", H.Screen());
			// Exactly one completed workout is saved, even after two rotations.
			Assert.Equal("Run", Assert.Single(Mvx.Resolve<ICompletedWorkoutService>().All).Name);
			H.Tap("btnEnd");
			H.Row("listview", 1);
			H.Tap("btnGo");
			Device.Wait(() => H.Screen().Contains("Set 1 of 2"));
			H.Wait(2);
			// A second run starts its elapsed time again from zero.
			Assert.Matches("^0:0[0-3]$", Title);
			H.Menu("End");
			H.Tap("btnEnd");
		}

		[Fact]
		public async Task TheEndScreenSavesTheWorkoutRaisesAnExercisesResistanceAndGoesHome()
		{
			await Seed("Done", new CustomWorkoutItem { IsTimed = true, NbSets = 1, Time = 30 });
			var exercise = AnExercise(false);
			var before = exercise.MaxWeight;
			H.Row("listview", 1);
			H.Tap("btnGo");
			H.Menu("End");
			// Ended at once, so nothing has been timed or burned yet.
			Assert.Contains("You worked out for 0:00 and burned 0 calories", H.Screen());
			Assert.Equal("Done", Assert.Single(Mvx.Resolve<ICompletedWorkoutService>().All).Name);
			H.Long("simpleExpandableListView", 1);
			H.Menu("Increase resistance");
			// The exercise is fetched again from the service, so the raise must have been stored.
			Assert.True(Mvx.Resolve<IExerciseService>().Get(exercise.Id).MaxWeight > before);
			H.Back();
			H.Back();
			Assert.Equal("Custom workouts", Title);
		}

		[Fact]
		public async Task APausedWorkoutStaysPausedWhenTheActivityIsRecreated()
		{
			await Seed("Pause", new CustomWorkoutItem { IsTimed = true, NbSets = 1, Time = 30 });
			H.Row("listview", 1);
			H.Tap("btnGo");
			H.Tap("rpCounter");
			// The first tap pauses; the value must not move across recreation, and the second tap
			// resumes it.
			var paused = Counter;
			H.Rotate();
			H.Wait(0.5);
			Assert.Equal(paused, Counter);
			H.Tap("rpCounter");
			H.Wait(0.5);
			Assert.True(Counter > paused);
			H.Menu("End");
		}
	}
}
