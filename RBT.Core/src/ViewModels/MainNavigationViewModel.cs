/*
 * Builds the main menu entries and provides the header text: a count of completed workouts and a
 * label and command that sign in or sign out depending on UserService. Subscriptions keep the
 * header in step with changes to those models.
 */
using System;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System.Collections.Generic;

namespace RBT.Core.ViewModels
{
	public class MainNavigationViewModel: BaseNavigationViewModel
	{
		public MainNavigationViewModel ()
		{
			UserService = Mvx.Resolve<IUserService> ();
			CompletedWorkoutService = Mvx.Resolve<ICompletedWorkoutService> ();

			// Each subscription is keyed to the property that depends on that model: SubTitle on
			// completed workouts and SignStr on the user.
			SubscribeModel<CompletedWorkout> (nameof(SubTitle));
			SubscribeModel<User> (nameof(SignStr));
		}

		IUserService UserService { get; }
		ICompletedWorkoutService CompletedWorkoutService { get; }

		protected override List<NavigationItem> InitMenu ()
		{
			// The list is also kept in _Items from the base class, and the same list is returned.
			_Items = new List<NavigationItem> {
				new NavigationItem<SelectCustomViewModel>(0, this, Strings.SelectCustom, "custom"),
				new NavigationItem<StartQuickViewModel>(0, this, Strings.QuickWorkout, "quick"),
				new NavigationItem<HistoryViewModel>(0, this, Strings.Calendar, "calendar"),
            new NavigationItem<ProgressViewModel>(0, this, Strings.Progress, "progress"),
				
				new NavigationItem<BuyViewModel>(1, this, Strings.Buy, "buy"),

            new NavigationItem<ExerciseSettingsViewModel>(2, this, Strings.Exercises, "exercises"),
            new NavigationItem<EquipmentViewModel>(2, this, Strings.Equipment, "equipment"),
				new NavigationItem<SettingsViewModel>(2, this, Strings.Settings, "settings")
			};
			return _Items;
		}

		public string SubTitle {
			// Counts every completed workout. For example, 12 shows as "12 " followed by the
			// localized label.
			get{ return "" + CompletedWorkoutService.All.Count + " " + Strings.CompletedWorkouts;}
		}

		public bool IsSignedIn {
			get { return UserService.IsSignedIn; }
		}

		public string SignStr {
			get { 
				if(!UserService.IsSignedIn)
					return Strings.LogIn;
				return Strings.SignOut;
			}
		}

		public IMvxCommand SignCmd {
			get{ return new MvvmCross.Core.ViewModels.MvxCommand (Sign); }
		}

		void Sign()
		{
			// Signed out, this opens the login screen; signed in, it logs out. SignStr shows the
			// matching label.
			if (!IsSignedIn)
				ShowViewModel<LoginViewModel>();
			else
				UserService.Logout();
		}
	}
}
