/*
 * Sets up the app's backend service: it gives the service URL, declares the seven model tables of
 * the local SQLite store, and on restore reloads user data twice before making sure an exercise
 * list exists.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.WindowsAzure.MobileServices.SQLiteStore;
using Ralsavik.Core;
using MvvmCross.Platform;

namespace RBT.Core
{
	public class AzureService:BaseAzureService
	{
		protected override string ApplicationURL
		{
			get { return "https://workout-backend.example"; }
		}

		// Run synchronous code on service start-up.
		protected override void InitLocalStore(MobileServiceSQLiteStore store)
		{
			store.DefineTable<User>();
			store.DefineTable<Band>();
			store.DefineTable<Exercise>();
			store.DefineTable<CustomWorkout>();
			store.DefineTable<CustomWorkoutItem>();
			store.DefineTable<CompletedWorkout>();
			store.DefineTable<CompletedWorkoutItem>();
		}

		protected override async Task InternalRestoreData()
		{
			await Mvx.Resolve<IUserService>().Reload(false, true);
			await Mvx.Resolve<IUserService>().Reload(true, false);
			// Each pass alerts the user that there is no internet, shows a loading indicator and
			// reloads with both flags true; the loop ends only once at least one exercise is
			// present.
			while (Mvx.Resolve<IExerciseService>().All.Count == 0)
			{
				await UserDialogs.Instance.AlertAsync(Strings.NoInternetMsg, Strings.NoInternet, Strings.OK);
				UserDialogs.Instance.ShowLoading();
				await Mvx.Resolve<IUserService>().Reload(true, true);
				UserDialogs.Instance.HideLoading();
			}
		}
	}
}
