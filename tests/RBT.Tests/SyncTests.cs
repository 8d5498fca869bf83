/*
 * Checks startup data and offline sync against the app's backend. First use creates a user with
 * default bands and starter exercises and pushes them. A second start works with the backend
 * unreachable, and offline changes stay queued until a push. Two devices sharing a backend folder
 * share workouts once signed in with the same provider. A legacy database and settings file are
 * also migrated. Setting the MOBILE_SERVICES_OFFLINE environment variable makes the backend
 * unreachable, and Dispose clears it after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices;
using MvvmCross.Platform;
using MvvmCross.Plugins.File;
using Ralsavik.Core;
using RBT.Core;
using SQLite;
using Xunit;

namespace RBT.Tests
{
	public class SyncTests : IDisposable
	{
		public void Dispose()
		{
			Environment.SetEnvironmentVariable("MOBILE_SERVICES_OFFLINE", null);
		}

		static IUserService Users => Mvx.Resolve<IUserService>();
		/// <summary>
		/// PendingOperations is the count of local table changes that the mobile services sync
		/// context has queued but not yet pushed.
		/// </summary>
		static long Pending => Mvx.Resolve<IAzureService>().Client.SyncContext.PendingOperations;

		[Fact]
		public void FirstUseCreatesTheUserWithDefaultBandsAndStarterExercisesAndPushesThem()
		{
			Device.Start();
			Assert.False(string.IsNullOrEmpty(Users.UserId));
			Assert.Equal(3, Users.User.MaxStackBands);
			Assert.Equal(5, Mvx.Resolve<IBandService>().All.Count);
			var exercises = Mvx.Resolve<IExerciseService>().All;
			Assert.Equal(33, exercises.Count);
			Assert.All(exercises, e => Assert.Equal(Users.UserId, e.UserId));
			// Reaching zero shows that the first-use data was pushed, not just stored locally.
			Device.Wait(() => Pending == 0);
		}

		[Fact]
		public void ASecondStartLoadsTheStoreWithoutTheBackend()
		{
			var device = Device.Start();
			var userId = Users.UserId;
			Environment.SetEnvironmentVariable("MOBILE_SERVICES_OFFLINE", "1");
			// Boot restarts the same device while offline, so the user, bands and exercises can
			// only come from the local store.
			device.Boot();
			Assert.Equal(userId, Users.UserId);
			Assert.Equal(5, Mvx.Resolve<IBandService>().All.Count);
			Assert.Equal(33, Mvx.Resolve<IExerciseService>().All.Count);
		}

		[Fact]
		public async Task ChangesAndADeleteMadeOfflineStayQueuedUntilALaterPush()
		{
			Device.Start();
			var workouts = Mvx.Resolve<ICustomWorkoutService>();
			var workout = new CustomWorkout { Name = "Offline" };
			await workouts.Add(workout);
			// The add is pushed first, so the rename and delete afterwards are separate queued
			// operations.
			Device.Wait(() => Pending == 0);
			Environment.SetEnvironmentVariable("MOBILE_SERVICES_OFFLINE", "1");
			workout.Name = "Renamed";
			await workouts.Update(workout);
			var delete = Task.Run(() => workouts.Delete(workout));
			// WhenAny returns the delete task only if it ends within 10 s, so a delete that waits
			// on the unreachable backend fails the test.
			Assert.Same(delete, await Task.WhenAny(delete, Task.Delay(10000)));
			Assert.DoesNotContain(workouts.All, w => w.Id == workout.Id);
			Assert.True(Pending > 0);
			Environment.SetEnvironmentVariable("MOBILE_SERVICES_OFFLINE", null);
			// Once the flag is cleared, one push drains both queued operations.
			await Mvx.Resolve<IAzureService>().PushAsync();
			Assert.Equal(0, Pending);
		}

		[Fact]
		public async Task ASecondDeviceSignedInWithTheSameProviderGetsTheCustomWorkouts()
		{
			// Both Device.Start calls share this backend folder. The second device starts as a new
			// user until it signs in with the same provider.
			var backend = Device.NewFolder();
			Device.Start(backend);
			new LoginViewModel().SignInGoogleCmd.Execute();
			Device.Wait(() => Users.IsSignedIn);
			await Mvx.Resolve<ICustomWorkoutService>().Add(new CustomWorkout { Name = "Shared" });
			var firstUser = Users.UserId;

			Device.Start(backend);
			Assert.NotEqual(firstUser, Users.UserId);
			new LoginViewModel().SignInGoogleCmd.Execute();
			// Signing in on the second device adopts the first user's id, and the shared workout
			// then arrives.
			Device.Wait(() => Users.UserId == firstUser);
			Device.Wait(() => Mvx.Resolve<ICustomWorkoutService>().All.Any(w => w.Name == "Shared"));
		}

		[Fact]
		public void ALegacyDatabaseIsMigratedAndItsTablesDropped()
		{
			var home = Device.NewFolder();
			Environment.SetEnvironmentVariable("HOME", home);
			var db = Path.Combine(MvxFileStore.DeviceFolder, "collect.sql");
			// The ids that Insert assigns link the item to its workout and exercise, and link the
			// completed item to its completed workout.
			using (var legacy = new SQLiteConnection(db))
			{
				legacy.CreateTable<RBT.Core.Legacy.Band>();
				legacy.CreateTable<RBT.Core.Legacy.Exercise>();
				legacy.CreateTable<RBT.Core.Legacy.CustomWorkout>();
				legacy.CreateTable<RBT.Core.Legacy.CustomWorkoutItem>();
				legacy.CreateTable<RBT.Core.Legacy.CompletedWorkout>();
				legacy.CreateTable<RBT.Core.Legacy.CompletedWorkoutItem>();
				legacy.Insert(new RBT.Core.Legacy.Band { MinWeight = 1, MaxWeight = 2, IntColor = -1 });
				var exercise = new RBT.Core.Legacy.Exercise { ResName = "bicepscurl", MinWeight = 1, MaxWeight = 2, Rating = 4 };
				legacy.Insert(exercise);
				var custom = new RBT.Core.Legacy.CustomWorkout { Name = "Old routine" };
				legacy.Insert(custom);
				legacy.Insert(new RBT.Core.Legacy.CustomWorkoutItem { WorkoutId = custom.Id, ExerciseId = exercise.Id, NbSets = 2 });
				var completed = new RBT.Core.Legacy.CompletedWorkout { Name = "Done", Date = DateTime.Today };
				legacy.Insert(completed);
				legacy.Insert(new RBT.Core.Legacy.CompletedWorkoutItem { CompletedWorkoutId = completed.Id, ExerciseId = exercise.Id, MinWeight = 1, MaxWeight = 2 });
			}
			Directory.CreateDirectory(Path.Combine(MvxFileStore.DeviceFolder, "Setting"));
			// The legacy settings file carries MaxStackBands 2, which the migrated user must keep
			// in place of the default 3.
			File.WriteAllText(Path.Combine(MvxFileStore.DeviceFolder, "Setting", "Settings.txt"), "{\"MaxStackBands\":2,\"Weight\":180,\"CurrentUnitSystem\":0}");

			Device.Start(home: home);

			Assert.Equal(new[] { 1f }, Mvx.Resolve<IBandService>().All.Select(b => b.MinWeight));
			var migrated = Assert.Single(Mvx.Resolve<IExerciseService>().All);
			// The legacy resource name bicepscurl becomes the exercise's English name from the
			// strings table.
			Assert.Equal(Strings.bicepscurl, migrated.NameEn);
			var workout = Assert.Single(Mvx.Resolve<ICustomWorkoutService>().All);
			Assert.Equal("Old routine", workout.Name);
			// The item now points at the migrated exercise's new id, so links are rewritten during
			// migration.
			Assert.Equal(migrated.Id, Assert.Single(workout.WorkoutItems).ExerciseId);
			Assert.Equal("Done", Assert.Single(Mvx.Resolve<ICompletedWorkoutService>().All).Name);
			Assert.Single(Mvx.Resolve<ICompletedWorkoutItemService>().All);
			Assert.Equal(2, Users.User.MaxStackBands);
			using (var legacy = new SQLiteConnection(db))
				Assert.Empty(legacy.GetTableInfo("Band"));
		}
	}
}
