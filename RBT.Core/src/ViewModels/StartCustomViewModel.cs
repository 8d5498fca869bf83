/*
 * Drives the start screen for a saved custom workout, whose name and items are read from
 * WorkoutService.CustomWorkout on every access rather than cached here. Go either offers to open
 * the editor when the workout has no items, or asks the workout service to prepare a run and opens
 * the workout screen if that succeeds. Edit and Delete are exposed both as commands and as menu
 * entries, and Delete asks for confirmation before removing the workout and closing this screen.
 */
using System.Collections.Generic;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Acr.UserDialogs;

namespace RBT.Core.ViewModels
{
    public class StartCustomViewModel : BaseViewModel
    {
        private readonly ICustomWorkoutService CustomWorkoutService;
        private readonly IWorkoutService WorkoutService;
        /// <summary>
        /// The null-conditional makes the title null while no custom workout is selected.
        /// </summary>
        public override string Title { get { return WorkoutService.CustomWorkout?.Name; } }
        #region Constructors

        public StartCustomViewModel() : base()
        {
            CustomWorkoutService = Mvx.Resolve<ICustomWorkoutService>();
            WorkoutService = Mvx.Resolve<IWorkoutService>();
            SubscribeModel<CustomWorkout>();
            SubscribeCurrent<CustomWorkout>();
            SubscribeModel<CustomWorkoutItem>();
            SubscribeModel<Exercise>();

            // The menu entries reuse the same Edit and Delete commands that the view can also bind
            // to directly.
            AddMenuItem(Strings.Edit, "ic_create_white_24dp", Edit);
            AddMenuItem(Strings.Delete, "ic_delete_white_24dp", Delete);



        }

        #endregion


        public List<CustomWorkoutItem> Items { get { return WorkoutService.CustomWorkout?.WorkoutItems; } }


        #region Commands

        public IMvxCommand Go => new MvxCommand(() =>
        { 
            // An empty workout is not started; instead the user is asked whether to add exercises,
            // and only a Yes opens the editor.
            if(Items.Count == 0)
            {
                var confirmConfig = new ConfirmConfig()
                {
                    CancelText = Strings.No,
                    OkText = Strings.Yes,
                    Title = Strings.NoExercises,
                    Message = Strings.NoExercisesDesc,
                    OnAction = (result) =>
                {
                                              
                        if(result)
                            {
                                ShowViewModel<AddCustomViewModel>();
                            }

                    }
                };
                // Confirm returns before the user answers, so the return below is what keeps Go
                // from going on to PrepareWorkout while the dialog is open.
                UserDialogs.Instance.Confirm(confirmConfig);
                return;
            }
            
             
            // Navigation happens only when PrepareWorkout reports true; otherwise the user stays
            // on this screen.
            if(WorkoutService.PrepareWorkout())
            {
                ShowViewModel<WorkoutViewModel>();
            }  
     
         });

        public IMvxCommand Edit => new MvxCommand(() => {  ShowViewModel<AddCustomViewModel>(); });

        public IMvxCommand Delete => new MvxCommand(() => {
            
            var confirmConfig = new ConfirmConfig
            {
                CancelText = Strings.No,
                OkText = Strings.Yes,
                Title = Strings.DeleteWorkout,
                Message = Strings.ConfirmDeleteWorkout,
				OnAction = (result) => {
					if (result)
					{
						// Removes the currently selected workout, then closes this view model
						// because the workout it shows no longer exists.
						CustomWorkoutService.Delete(WorkoutService.CustomWorkout, true);
						Close(this);
					}

				}
            };

            UserDialogs.Instance.Confirm(confirmConfig);

      
        } );

        public IMvxCommand ExerciseSettings => new MvxCommand(() => { ShowViewModel<ExerciseSettingsViewModel>(); });
        #endregion


    }
}
