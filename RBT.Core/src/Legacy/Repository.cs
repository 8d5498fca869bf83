/*
 * Copies every row of the legacy SQLite database into the new collection services, then drops the
 * legacy tables. TransferData runs in dependency order: bands, exercises, custom workouts, custom
 * items, completed workouts, completed items. Each parent pass fills a map from legacy integer Id
 * to new string Id, which the later item passes look up. Images of user-made exercises are read
 * from local files and sent to blob storage by UploadImage, and TransferSettings then copies the
 * legacy settings onto the user.
 */
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices.SQLiteStore;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using MvvmCross.Platform;
using MvvmCross.Plugins.Sqlite;
using SQLite;
using Acr.UserDialogs;
using MvvmCross.Plugins.File;
using System.Linq;

namespace RBT.Core.Legacy
{
	public class Repository : IRepository
	{
		/// <summary>
		/// Returns true after a full copy and the dropping of the legacy tables, and false if any
		/// step throws; the loading dialog is hidden on both paths. Records added before an
		/// exception stay in the services and the legacy tables stay as well, since the drops run
		/// last.
		/// </summary>
		public async Task<bool> TransferData ()
		{
			var factory = Mvx.Resolve<IMvxSqliteConnectionFactory> ();
			// The using declaration disposes the connection when the method returns, on either
			// path.
			using var connection = factory.GetConnection (new SqLiteConfig ("collect.sql"));

			try {
				// Bands are materialised here; the other tables are only queried when each pass
				// below calls ToList.
				var bands = connection.Table<Band> ().ToList ();
				var exerciseTable = connection.Table<Exercise> ();
				var customItemTable = connection.Table<CustomWorkoutItem> ();
				var customWorkoutTable = connection.Table<CustomWorkout> ();
				var completedWorkoutsTable = connection.Table<RBT.Core.Legacy.CompletedWorkout> ();
				var completedItemsTable = connection.Table<RBT.Core.Legacy.CompletedWorkoutItem> ();

				var userService = Mvx.Resolve<IUserService> ();
				var bandService = Mvx.Resolve<IBandService> ();
				var customService = Mvx.Resolve<ICustomWorkoutService> ();
				var customItemService = Mvx.Resolve<ICustomWorkoutItemService> ();
				var completedService = Mvx.Resolve<ICompletedWorkoutService> ();
				var completedItemService = Mvx.Resolve<ICompletedWorkoutItemService> ();

				var exerciseService = Mvx.Resolve<IExerciseService> ();

				var settingsService = Mvx.Resolve<ISettingsService> ();
				// Legacy weights are stored in the user's unit system; when it is not Imperial,
				// every weight below is multiplied by 2.20462 (pounds per kilogram), so a 10 kg
				// band limit becomes 22.0462.
				var isLbs = settingsService.Settings.CurrentUnitSystem == UnitSystem.Imperial;

				// Shown before the passes so it covers the whole copy; an exception thrown earlier
				// still reaches the catch, which hides it.
				UserDialogs.Instance.ShowLoading (Strings.Loading);

				// Bands have no child rows, so no Id map is kept for them.
				foreach (var band in bands) {
					var newBand = new RBT.Core.Band {
						MinWeight = band.MinWeight * (isLbs ? 1 : 2.20462f),
						MaxWeight = band.MaxWeight * (isLbs ? 1 : 2.20462f),
						IntColor = band.IntColor
					};

					await bandService.Add (newBand);
				}

				// Maps each legacy exercise Id to the new exercise Id, read after Add is awaited;
				// custom and completed items are remapped through it, so exercises must be copied
				// before either.
				var exercisesDict = new System.Collections.Generic.Dictionary<int, string> ();
				var exercises = exerciseTable.ToList ();
				foreach (var exercise in exercises) {
					var newEx = new RBT.Core.Exercise {
						MinWeight = exercise.MinWeight * (isLbs ? 1 : 2.20462f),
						MaxWeight = exercise.MaxWeight * (isLbs ? 1 : 2.20462f),
						IntType = exercise.IntType,
						IntPosition = exercise.IntPosition,
						NeedsAnkleStrap = exercise.NeedsAnkleStrap,
						IsInChart = exercise.IsInChart,
						Rating = exercise.Rating,
						IsOneSided = exercise.IsOneSided,
					};

					// A null or empty ResName marks a user-made exercise, whose single UserName
					// fills both language names.
					if (string.IsNullOrEmpty (exercise.ResName)) {
						newEx.NameFr = exercise.UserName;
						newEx.NameEn = exercise.UserName;
					} else {
						// Built-in exercises take each name from the resource of its language.
						newEx.NameFr = Strings.ResourceManager.GetString (exercise.ResName, new System.Globalization.CultureInfo ("fr"));
						newEx.NameEn = Strings.ResourceManager.GetString (exercise.ResName, new System.Globalization.CultureInfo ("en"));
						// Built-in exercises get image addresses built from ResName with _a and _b
						// suffixes.
						newEx.SmallImageUrl = "https://blob.storage.example/images/" + exercise.ResName + "_a.png";
						newEx.BigImageUrl = "https://blob.storage.example/images/" + exercise.ResName + "_b.png";
					}

					await exerciseService.Add (newEx);

					// User-made images are uploaded after Add because the blob names use the new
					// exercise Id; an Id of x1 gives x1_a.png and x1_b.png.
					if (string.IsNullOrEmpty (exercise.ResName)) {
						// Images
						var fileService = Mvx.Resolve<IMvxFileStore> ();
						// The legacy image fields are paths opened through the MvvmCross file
						// store; each stream is read into a buffer of its full length before
						// upload.
						using var smallStream = fileService.OpenRead (exercise.SmallImageUrl);
						var bytes = new byte[smallStream.Length];
						smallStream.Read (bytes, 0, bytes.Length);
						await UploadImage (newEx.Id + "_a.png", bytes);

						using var bigStream = fileService.OpenRead (exercise.BigImageUrl);
						bytes = new byte[bigStream.Length];
						bigStream.Read (bytes, 0, bytes.Length);
						await UploadImage (newEx.Id + "_b.png", bytes);
					}

					// Legacy Ids are the primary key, so Dictionary.Add meets no duplicate key
					// here.
					exercisesDict.Add (exercise.Id, newEx.Id);
				}

				// Custom workouts are remapped the same way because the custom item pass needs
				// their new Ids.
				var customDict = new System.Collections.Generic.Dictionary<int, string> ();
				var customs = customWorkoutTable.ToList ();
				foreach (var customWorkout in customs) {
					var newCustom = new RBT.Core.CustomWorkout {
						Name = customWorkout.Name,
						DefaultRestTime = customWorkout.DefaultRestTime,
						AddTimeChangingBands = customWorkout.AddTimeChangingBands,
						AddTimeChangingPosition = customWorkout.AddTimeChangingPosition,
						TimeToChangeSides = customWorkout.TimeToChangeSides,
					};
					await customService.Add (newCustom);

					customDict.Add (customWorkout.Id, newCustom.Id);
				}

				var customItems = customItemTable.ToList ();
				foreach (var customItem in customItems) {
					// Both indexers throw KeyNotFoundException when an item points at a workout or
					// exercise that was not copied, and the catch turns that into a false result.
					var newItem = new RBT.Core.CustomWorkoutItem {
						WorkoutId = customDict [customItem.WorkoutId],
						Position = customItem.Position,
						Time = customItem.Time,
						NbSets = customItem.NbSets,
						NbReps = customItem.NbReps,
						AddTimeChangingBands = customItem.AddTimeChangingBands,
						AddTimeChangingPosition = customItem.AddTimeChangingPosition,
						DefaultRestTime = customItem.DefaultRestTime,
						RestBetweenSets = customItem.RestBetweenSets,
						TimeToChangeSides = customItem.TimeToChangeSides,
						UseWorkoutSettings = customItem.UseWorkoutSettings,
						ExerciseId = exercisesDict [customItem.ExerciseId],
						IsTimed = customItem.IsTimed,
					};

					await customItemService.Add (newItem);
				}

				// Completed workouts are mapped before their items, for the same reason as custom
				// workouts.
				var completedDict = new System.Collections.Generic.Dictionary<int, string> ();
				var completeds = completedWorkoutsTable.ToList ();
				foreach (var completedWorkout in completeds) {
					var newCompleted = new RBT.Core.CompletedWorkout {
						Name = completedWorkout.Name,
						Date = completedWorkout.Date,
						Time = completedWorkout.Time,
						Calories = completedWorkout.Calories,
					};
					await completedService.Add (newCompleted);

					completedDict.Add (completedWorkout.Id, newCompleted.Id);
				}

				var completedItems = completedItemsTable.ToList ();
				foreach (var completedItem in completedItems) {
					// Completed item weights get the same unit conversion as bands and exercises;
					// custom items carry no weights.
					var newItem = new RBT.Core.CompletedWorkoutItem {
						CompletedWorkoutId = completedDict [completedItem.CompletedWorkoutId],
						Position = completedItem.Position,
						MinWeight = completedItem.MinWeight * (isLbs ? 1 : 2.20462f),
						MaxWeight = completedItem.MaxWeight * (isLbs ? 1 : 2.20462f),
						Time = completedItem.Time,
						NbSets = completedItem.NbSets,
						NbReps = completedItem.NbReps,
						ExerciseId = exercisesDict [completedItem.ExerciseId],
						IsTimed = completedItem.IsTimed,
					};

					await completedItemService.Add (newItem);
				}

				// Settings move only after every record is copied, and the six legacy tables are
				// dropped last, so an exception anywhere above leaves them in place.
				TransferSettings ();
				connection.DropTable<Band> ();
				connection.DropTable<Exercise> ();
				connection.DropTable<CustomWorkoutItem> ();
				connection.DropTable<CustomWorkout> ();
				connection.DropTable<RBT.Core.Legacy.CompletedWorkout> ();
				connection.DropTable<RBT.Core.Legacy.CompletedWorkoutItem> ();
			} catch (System.Exception) {
				UserDialogs.Instance.HideLoading ();
				return false;
			}

			UserDialogs.Instance.HideLoading ();
			return true;
		}

		/// <summary>
		/// Copies the legacy general, quick-workout and workout-item settings onto the current
		/// user; the three weights get the same factor as the records, so a metric Weight of 70
		/// becomes 154.3234.
		/// </summary>
		private void TransferSettings ()
		{
			var settingsService = Mvx.Resolve<ISettingsService> ();
			var userService = Mvx.Resolve<IUserService> ();
			var isLbs = settingsService.Settings.CurrentUnitSystem == UnitSystem.Imperial;

			userService.User.HasDoorAnchor = settingsService.Settings.HasDoorAnchor;
			userService.User.HasAnkleStrap = settingsService.Settings.HasAnkleStrap;
			userService.User.IsFirstUse = settingsService.Settings.IsFirstUse;
			userService.User.IsChartInitialized = settingsService.Settings.IsChartInitialized;
			userService.User.IsOneSidedInitialized = settingsService.Settings.IsOneSidedInitialized;
			userService.User.MaxStackBands = settingsService.Settings.MaxStackBands;
			userService.User.DefaultRestTime = settingsService.Settings.DefaultRestTime;
			userService.User.AddTimeChangingBands = settingsService.Settings.AddTimeChangingBands;
			userService.User.AddTimeChangingPosition = settingsService.Settings.AddTimeChangingPosition;
			userService.User.CurrentUnitSystem = settingsService.Settings.CurrentUnitSystem;
			userService.User.Weight = settingsService.Settings.Weight * (isLbs ? 1 : 2.20462f);
			userService.User.MinDefaultWeight = settingsService.Settings.MinDefaultWeight * (isLbs ? 1 : 2.20462f);
			userService.User.MaxDefaultWeight = settingsService.Settings.MaxDefaultWeight * (isLbs ? 1 : 2.20462f);
			userService.User.TimeToChangeSides = settingsService.Settings.TimeToChangeSides;
			userService.User.QuickWorkoutTime = settingsService.QuickWorkoutSettings.WorkoutTime;
			userService.User.QuickIsTimed = settingsService.QuickWorkoutSettings.IsTimed;
			userService.User.QuickTime = settingsService.QuickWorkoutSettings.Time;
			userService.User.QuickNbReps = settingsService.QuickWorkoutSettings.NbReps;
			userService.User.QuickLegs = settingsService.QuickWorkoutSettings.Legs;
			userService.User.QuickCore = settingsService.QuickWorkoutSettings.Core;
			userService.User.QuickBack = settingsService.QuickWorkoutSettings.Back;
			userService.User.QuickChest = settingsService.QuickWorkoutSettings.Chest;
			userService.User.QuickArms = settingsService.QuickWorkoutSettings.Arms;
			userService.User.QuickShoulders = settingsService.QuickWorkoutSettings.Shoulders;
			userService.User.CustomIsTimed = settingsService.WorkoutItemSettings.IsTimed;
			userService.User.CustomNbSets = settingsService.WorkoutItemSettings.NbSets;
			userService.User.CustomTime = settingsService.WorkoutItemSettings.Time;
			userService.User.CustomNbReps = settingsService.WorkoutItemSettings.NbReps;
			userService.User.CustomRestBetweenSets = settingsService.WorkoutItemSettings.RestBetweenSets;
			// Called once, after every field above is set.
			userService.SaveUser ();
		}

		/// <summary>
		/// Uploads the bytes as a block blob of the given name into the images container, building
		/// the storage client anew on each call from the STORAGE_CONNECTION_STRING environment
		/// variable when it is set.
		/// </summary>
		private async Task UploadImage (string blobName, byte[] bytes)
		{
			CloudBlobContainer container = CloudStorageAccount.Parse (System.Environment.GetEnvironmentVariable ("STORAGE_CONNECTION_STRING") ?? "DefaultEndpointsProtocol=https;AccountName=examplestorage;AccountKey=YOUR_STORAGE_ACCOUNT_KEY;BlobEndpoint=https://blob.storage.example/;TableEndpoint=https://table.storage.example/;QueueEndpoint=https://queue.storage.example/;FileEndpoint=https://file.storage.example/")
				.CreateCloudBlobClient ()
				.GetContainerReference ("images");

			// Upload exceptions stop here and do not reach TransferData, which goes on with the
			// next exercise.
			try {
				await container.GetBlockBlobReference (blobName).UploadFromByteArrayAsync (bytes, 0, bytes.Length);
			} catch (System.Exception) {

			}
		}
	}
}
