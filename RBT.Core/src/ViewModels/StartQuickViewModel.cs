/*
 * Lets the user set up and launch a quick workout: which muscle groups to train, the total workout
 * time, and whether sets are measured by time or by repetitions, along with their length. Every
 * setting lives on UserService.User and each change is written back at once with SaveUser, so the
 * screen holds no state of its own and its getters simply read the user. Go checks that at least
 * one group is chosen, installs a new QuickWorkout as the workout service's current workout, and
 * opens the workout screen if preparation succeeds.
 */
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform.UI;
using Acr.UserDialogs;

namespace RBT.Core.ViewModels
{
    public class StartQuickViewModel : BaseViewModel
    {

		private readonly IUserService UserService;
		private readonly IWorkoutService WorkoutService;

		public override string Title { get { return Strings.QuickWorkout; } }

		public StartQuickViewModel() : base()
        {
           
            UserService = Mvx.Resolve<IUserService>();
			WorkoutService = Mvx.Resolve<IWorkoutService>();
			SubscribeModel<User>();



		}


		#region Inputs

		/// <summary>
		/// Each muscle-group setter saves the whole user on every change, so a toggle made through
		/// ArmsClick and the similar commands is persisted immediately.
		/// </summary>
		public bool Arms
		{
			get { return UserService.User.QuickArms; }
			set { UserService.User.QuickArms = value; UserService.SaveUser(); }
		}

		public bool Legs
		{
			get { return UserService.User.QuickLegs; }
			set { UserService.User.QuickLegs = value; UserService.SaveUser(); }
		}

		public bool Core
		{
			get { return UserService.User.QuickCore; }
			set { UserService.User.QuickCore = value; UserService.SaveUser(); }
		}

		public bool Back
		{
			get { return UserService.User.QuickBack; }
			set { UserService.User.QuickBack = value; UserService.SaveUser(); }
		}


		public bool Chest
		{
			get { return UserService.User.QuickChest; }
			set { UserService.User.QuickChest = value; UserService.SaveUser(); }
		}

		public bool Shoulders
		{
			get { return UserService.User.QuickShoulders; }
			set { UserService.User.QuickShoulders = value; UserService.SaveUser(); }
		}

		/// <summary>
		/// IsTimed picks both this label and which stored value Duration reads. For example, with
		/// QuickIsTimed true and QuickTime 30, DurationStr becomes 30 followed by the seconds
		/// label, while QuickNbReps is left untouched.
		/// </summary>
		public string SetType { get { return IsTimed ? Strings.Time : Strings.Reps; } }

		public string WorkoutTime { get { return UserService.User.QuickWorkoutTime + " " + Strings.Min; } }

		public string DurationStr { get {return Duration + " " + (IsTimed ? Strings.secs : Strings.reps2);}}

		public int Duration {
			get { return IsTimed ? UserService.User.QuickTime : UserService.User.QuickNbReps; }
		}

		public bool IsTimed { get { return UserService.User.QuickIsTimed; } }

		public MvxColor ArmsColor { get { return ColorForMuscle(Arms); } }
		public MvxColor LegsColor { get { return ColorForMuscle(Legs); } }
		public MvxColor ChestColor { get { return ColorForMuscle(Chest); } }
		public MvxColor CoreColor { get { return ColorForMuscle(Core); } }
		public MvxColor BackColor { get { return ColorForMuscle(Back); } }
		public MvxColor ShouldersColor { get { return ColorForMuscle(Shoulders); } }

		/// <summary>
		/// Selected groups get an opaque coloured value and unselected ones an opaque grey, with
		/// each channel on a 0-255 scale and alpha last.
		/// </summary>
		public MvxColor ColorForMuscle(bool isSelected)
		{
			if(isSelected)
			{
				return new MvxColor(65, 154, 217, 255);
			}

			return new MvxColor(181, 181, 181, 255);
		}


		#endregion


		#region Commands


		public IMvxCommand SelectWorkoutTimeCmd => new MvxCommand(SelectWorkoutTime);

		void SelectWorkoutTime()
		{

			var cfg = new NumberConfig()
			{
				Title = Strings.WorkoutTime,
				Value = UserService.User.QuickWorkoutTime,
				MinValue = 1,
				OnAction = (res)=> 
				{
					// Only a confirmed prompt changes the stored time; cancelling leaves
					// QuickWorkoutTime as it was.
					if(res.Ok)
					{
						UserService.User.QuickWorkoutTime = res.Value;
						UserService.SaveUser();
					}

				}
				   
			   
			};

			MuUserDialogs.Instance.Prompt(cfg);


		}

		public IMvxCommand SelectSetLengthCmd => new MvxCommand(() => 
		{
			var cfg = new NumberConfig()
			{
				Title = Strings.SetLength,
				Value = Duration,
				MinValue = 1,
				OnAction = (res) =>
				{
					if (res.Ok)
					{
						// The entered length goes to the field that matches the current set type,
						// so timed and repetition lengths are kept separately and switching type
						// brings back the other stored value.
						if(IsTimed)
						{
							UserService.User.QuickTime = res.Value;
						}
						else
						{
							UserService.User.QuickNbReps = res.Value;
						}
						UserService.SaveUser();
					}

				}


			};

			MuUserDialogs.Instance.Prompt(cfg);
		} );


		public IMvxCommand SelectSetTypeCmd => new MvxCommand(() =>
		{
			var cfg = new ActionSheetConfig();
			cfg.Title = Strings.SetType;
			cfg.Add(Strings.Reps, () => { UserService.User.QuickIsTimed = false; UserService.SaveUser(); }, null);
			cfg.Add(Strings.Time, () => { UserService.User.QuickIsTimed = true; UserService.SaveUser(); }, null);
			UserDialogs.Instance.ActionSheet(cfg);
		} );


		public IMvxCommand ArmsClick => new MvxCommand(() => { Arms = !Arms; });
		public IMvxCommand LegsClick => new MvxCommand(() => { Legs = !Legs; });
		public IMvxCommand ChestClick => new MvxCommand(() => { Chest = !Chest; });
		public IMvxCommand CoreClick => new MvxCommand(() => { Core = !Core; });
		public IMvxCommand BackClick => new MvxCommand(() => { Back = !Back; });
		public IMvxCommand ShouldersClick => new MvxCommand(() => { Shoulders = !Shoulders; });


		public IMvxCommand Go => new MvxCommand(() =>
		{
			// Starting with no muscle group selected is refused with an alert.
			if (!Arms && !Back && !Chest && !Core && !Shoulders && !Legs)
			{
				UserDialogs.Instance.Alert(Strings.NoMuscleGroupsDesc, Strings.NoMuscleGroups, Strings.OK);
				return;
			}

			// A fresh QuickWorkout replaces any previous current workout before PrepareWorkout
			// runs.
			WorkoutService.CurrentWorkout = new QuickWorkout();
			if (WorkoutService.PrepareWorkout())
			{
				ShowViewModel<WorkoutViewModel>();
			}
        
		});


		#endregion
	}
}
