/*
 * Lists the custom workouts from CustomWorkoutService and opens them for starting or creates a new
 * one. Either way it first sets WorkoutService.CurrentWorkout, to the chosen workout or to null,
 * and the next screen is opened after that.
 */
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System.Collections.Generic;

namespace RBT.Core.ViewModels
{
    public class SelectCustomViewModel : BaseViewModel
    {
        public override string Title
        {
            get { return Strings.SelectCustom; }
        }

        ICustomWorkoutService CustomWorkoutService { get; }
        IWorkoutService WorkoutService { get; }

        public SelectCustomViewModel()
        {
            CustomWorkoutService = Mvx.Resolve<ICustomWorkoutService>();
            WorkoutService = Mvx.Resolve<IWorkoutService>();

            // Changes to workouts or to their items both re-raise Workouts, so the list refreshes
            // after item edits too.
            SubscribeModel<CustomWorkout>("Workouts");
            SubscribeModel<CustomWorkoutItem>("Workouts");
        }

        public List<CustomWorkout> Workouts
        { get { return CustomWorkoutService.All; } }

        public IMvxCommand StartWorkoutCmd
        {
            get
            {
                return new MvxCommand<CustomWorkout>(item =>
                {
                    // Must be set before navigating so StartCustomViewModel finds the chosen
                    // workout as current.
                    WorkoutService.CurrentWorkout = item;
                    ShowViewModel<StartCustomViewModel>();
                });
            }
        }

        public IMvxCommand AddWorkoutCmd
        {
            get { return new MvxCommand(DoAddWorkout); }
        }

        void DoAddWorkout()
        {
            // Cleared before opening AddCustomViewModel so no earlier workout stays current.
            WorkoutService.CurrentWorkout = null;
            ShowViewModel<AddCustomViewModel>();
        }
    }
}
