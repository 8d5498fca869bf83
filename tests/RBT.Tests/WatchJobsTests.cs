using System;
using System.Text.RegularExpressions;
using Android.Widget;
using AndroidHost;
using MvvmCross.Platform;
using RBT.Core;
using Xunit;

namespace RBT.Tests
{
	// Jobs 18-20: the phone and the watch app started together, the watch driven through host.Watch.
	public class WatchJobsTests : IDisposable
	{
		readonly Host host;

		public WatchJobsTests()
		{
			// A running workout keeps posting; commands return soon after.
			Host.Settle = TimeSpan.FromMilliseconds(300);
			host = Device.Start(wear: true).Host;
		}

		// A running workout is ended, so its timer does not outlive this device.
		public void Dispose()
		{
			try
			{
				host.Menu("End");
			}
			catch (CommandException)
			{
			}
			Host.Settle = TimeSpan.FromSeconds(2);
		}

		// The phone's screen ([0]) and the watch's with the vibrations since the last look ([1]).
		string[] Screens() => host.Screen().Split("=== watch");

		static IWorkoutService Workouts => Mvx.Resolve<IWorkoutService>();

		void StartQuickOnTheWatch()
		{
			host.Watch.Row("activitymainListView1", 2);
			host.Watch.Tap("start");
			WatchShowsTheWorkout();
		}

		// The phone's next count (each second) opens the watch's workout screen, the one after fills it.
		void WatchShowsTheWorkout() => Device.Wait(() => Screens()[1].Contains("count TextView \""));

		// The phone runs a workout of type T and shows its first exercise coming up.
		void AssertRuns<T>()
		{
			var workout = host.Get(() => Workouts.CurrentWorkout);
			Assert.IsType<T>(workout);
			Assert.Contains("\"Coming up: " + workout.CurrentWorkoutItem.Exercise.Name, Screens()[0]);
		}

		[Fact]
		public void QuickSettingsChangedOnTheWatchShowOnThePhoneAndTheReverse()
		{
			host.Drawer("Quick workout");
			host.Watch.Row("activitymainListView1", 3);
			host.Watch.Check("arms");
			host.Watch.Tap("durationPlus");
			var phone = Screens()[0];
			Assert.Contains("arms CheckBox \"Arms\" [ ]", phone);
			Assert.Contains("Value=\"31 min\"", phone);
			host.Check("legs");
			var watch = Screens()[1];
			Assert.Contains("legs CheckBox \"Legs\" [ ]", watch);
			Assert.Contains("arms CheckBox \"Arms\" [ ]", watch);
		}

		[Fact]
		public void AQuickAndACustomWorkoutStartFromTheWatch()
		{
			host.Tap("btnAdd");
			host.Tap("btnAdd");
			host.Back();
			host.Back();
			StartQuickOnTheWatch();
			AssertRuns<QuickWorkout>();
			host.Menu("End");
			host.Tap("btnEnd");
			host.Watch.Back();
			host.Watch.Row("activitymainListView1", 1);
			host.Watch.Row("customList", 1);
			WatchShowsTheWorkout();
			AssertRuns<CustomWorkout>();
			// Only the running workout's screen takes the press.
			host.Watch.Tap("select");
			Assert.True(host.Get(() => Workouts.IsPaused));
		}

		[Fact]
		public void TheWatchShowsTheWorkoutAndItsAccelerometerCountsTheRepsThatEndTheSet()
		{
			host.Drawer("Quick workout");
			host.Tap("setType");
			host.Choose(1);
			host.Tap("setLength");
			host.Number(2);
			host.Dialog("ok");
			StartQuickOnTheWatch();
			var exercise = host.Get(() => Workouts.CurrentWorkout.CurrentWorkoutItem.Exercise);
			var watch = Screens()[1];
			Assert.Contains($"exercise TextView \"{exercise.Name}\"", watch);
			Assert.Contains($"resistance TextView \"{exercise.BandCombination.Text}\"", watch);
			Assert.Contains($"band1 View #{exercise.BandCombination.Bands[0].IntColor:X8}", watch);
			host.Watch.Tap("select");
			Assert.True(host.Get(() => Workouts.IsPaused));
			host.Watch.Tap("select");
			host.Wait(10);
			watch = Screens()[1];
			Assert.Contains("state TextView \"GO\"", watch);
			Assert.Contains("vibrated", watch);
			int Count(string screen) => int.Parse(Regex.Match(screen, "count TextView \"(\\d+)\"").Groups[1].Value);
			var count = Count(watch);
			// Each change of level on one axis (by 10, over the phone's 4; after 25 samples, over its 22) turns the motion: the
			// first turn and every second one after it make a rep.
			host.Accel(0, 0, 10, 25);
			host.Accel(0, 0, 0, 25);
			Assert.Equal(count - 1, Count(Screens()[1]));
			host.Accel(0, 0, 10, 25);
			host.Accel(0, 0, 0, 25);
			Assert.DoesNotContain("state TextView \"GO\"", Screens()[1]);
		}

		[Fact]
		public void TheEndTextReachesTheWatch()
		{
			StartQuickOnTheWatch();
			host.Menu("End");
			var text = ((TextView)host.Find("textview")).Text;
			Assert.StartsWith("You worked out for", text);
			Assert.Contains($"endText TextView \"{text}\"", Screens()[1]);
			host.Tap("btnEnd");

			// After a workout's last set, the screen restored under the end screen takes the watch's press.
			var workout = new CustomWorkout { Name = "Short" };
			host.Get(() => Mvx.Resolve<ICustomWorkoutService>().Add(workout)).Wait();
			host.Get(() => workout.AddCustomWorkoutItem(new CustomWorkoutItem { ExerciseId = Mvx.Resolve<IExerciseService>().All[0].Id, IsTimed = true, NbSets = 1, Time = 1 })).Wait();
			host.Row("listview", 1);
			host.Tap("btnGo");
			Device.Wait(() => host.Screen().Contains("\"Workout finished\""), 30);
			host.Rotate();
			host.Watch.Tap("select");
			Assert.Contains("You worked out for 0:01", Screens()[1]);
		}
	}
}
