/*
 * Edits one custom workout. Start makes and stores a new workout with the user's default timings
 * when none is selected, then binds Items to the workout's WorkoutItems. Name changes, item
 * deletes and reorders are saved through the services. Items is re-read from the workout whenever
 * a CustomWorkout or CustomWorkoutItem notification reaches OnCustomWorkoutChanged. Adding or
 * editing an item sets the item service's Current item and then opens AddCustomItemViewModel.
 * Deleting the workout returns to SelectCustomViewModel.
 */
using System.Threading.Tasks;
using Ralsavik.Core;
using System.Collections.Generic;
using System;
using System.Linq;
using Acr.UserDialogs;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;

namespace RBT.Core.ViewModels
{
	public class AddCustomViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing field for Items, always set from the selected workout's WorkoutItems.
        /// </summary>
        private List<CustomWorkoutItem> _items;
        private ICustomWorkoutService CustomWorkoutService { get; }
        private ICustomWorkoutItemService CustomWorkoutItemService { get; }
        private IUserService UserService { get; }
        private IWorkoutService WorkoutService { get; }

        public AddCustomViewModel()
        {
            CustomWorkoutService = Mvx.Resolve<ICustomWorkoutService>();
            CustomWorkoutItemService = Mvx.Resolve<ICustomWorkoutItemService>();
            UserService = Mvx.Resolve<IUserService>();
            WorkoutService = Mvx.Resolve<IWorkoutService>();
            // Both subscriptions share one handler, so a notification for either model type
            // re-reads the item list.
            SubscribeModel<CustomWorkout>(OnCustomWorkoutChanged);
            SubscribeModel<CustomWorkoutItem>(OnCustomWorkoutChanged);
            AddMenuItem(Strings.Settings, "", ShowSettingsCmd, false);
        }

        public override async void Start()
        {
            base.Start();
            // The services are read only after this wait.
            await WaitForSyncContext();
            // With no custom workout selected, a new one is assigned through CurrentWorkout and
            // read back through CustomWorkout. It then takes the user's rest, band-change,
            // position-change and side-change times, and is added before the list is bound.
            if (WorkoutService.CustomWorkout == null)
            {
                WorkoutService.CurrentWorkout = new CustomWorkout();
                WorkoutService.CustomWorkout.DefaultRestTime = UserService.User.DefaultRestTime;
                WorkoutService.CustomWorkout.AddTimeChangingBands = UserService.User.AddTimeChangingBands;
                WorkoutService.CustomWorkout.AddTimeChangingPosition = UserService.User.AddTimeChangingPosition;
                WorkoutService.CustomWorkout.TimeToChangeSides = UserService.User.TimeToChangeSides;

                CustomWorkoutService.Add(WorkoutService.CustomWorkout, true);
            }
            Items = WorkoutService.CustomWorkout.WorkoutItems;
        }

        private void OnCustomWorkoutChanged()
        {
            // Notifications that arrive while no custom workout is selected are ignored.
            if (WorkoutService.CustomWorkout != null)
                Items = WorkoutService.CustomWorkout.WorkoutItems;
        }

        public override string Title => Strings.Edit;

        public string Name => WorkoutService.CustomWorkout?.Name;

	    /// <summary>
	    /// Cancelling the prompt leaves the name as is. On OK the name is saved, and Name is raised
	    /// by hand because it is computed from the service and has no notification of its own.
	    /// </summary>
	    public IMvxCommand SelectNameCmd => new MvxCommand(() =>
	    {
	        var config = new PromptConfig
	        {
	            Title = Strings.Name,
                InputType = InputType.Default,
	            Text = WorkoutService.CustomWorkout.Name,
                IsCancellable = true,
	            OnAction = res =>
	            {
	                if (!res.Ok) return;
	                WorkoutService.CustomWorkout.Name = res.Text;
                    CustomWorkoutService.Update(WorkoutService.CustomWorkout, true);
	                RaisePropertyChanged(() => Name);
	            }
	        };
            UserDialogs.Instance.Prompt(config);
        });

		public List<CustomWorkoutItem> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public void Delete(int pos)
        {
            // pos must be a valid index into Items. The list on screen is not changed here; Items
            // is only reassigned by OnCustomWorkoutChanged.
            CustomWorkoutItemService.Delete(Items[pos], true);
        }

        public void EditItem(int pos)
        {
            // A negative pos clears Current, which is how AddItemCmd opens the editor for a new
            // item; otherwise the item at pos becomes Current before the editor opens.
            if (pos < 0)
                CustomWorkoutItemService.Current = null;
            else
                CustomWorkoutItemService.Current = Items[pos];
            ShowViewModel<AddCustomItemViewModel>();
        }

        public IMvxCommand AddItemCmd => new MvxCommand<CustomWorkoutItem>(item =>
	    {
	        // The command parameter is ignored; -1 always means a new item.
	        EditItem(-1);
	    });

        public IMvxCommand EditItemCmd => new MvxCommand<CustomWorkoutItem>(item =>
	    {
            // The item's Position is used as its index into Items, so positions must match list
            // indexes.
            EditItem(item.Position);
        });

        public IMvxCommand DeleteWorkout => new MvxCommand(() =>
	    {
	        // Nothing is deleted unless Yes is chosen; after deleting, the app goes to the workout
	        // selection screen.
	        var config = new ConfirmConfig
	        {
	            CancelText = Strings.No,
	            OkText = Strings.Yes,
	            Title = Strings.DeleteWorkout,
                Message = Strings.ConfirmDeleteWorkout
	        };
	        config.OnAction = result =>
	        {
	            if (result)
	            {
	                CustomWorkoutService.Delete(WorkoutService.CustomWorkout, true);
	                ShowViewModel<SelectCustomViewModel>();
	            }
            };
        UserDialogs.Instance.Confirm(config);
        });
        public IMvxCommand ShowSettingsCmd => new MvxCommand(() =>
        {
            ShowViewModel<WorkoutSettingsViewModel>();
        });

        public async Task<bool> MoveUp(int pos)
            {
            // The first item cannot move up: false is returned and nothing is saved. Otherwise the
            // two Position values swap, e.g. pos 2 becomes 1 and the item above becomes 2, and the
            // whole list is saved.
            if (pos == 0)
                return false;

            Items[pos].Position--;
            Items[pos - 1].Position++;

            await CustomWorkoutItemService.Update(Items, true);
            return true;
            }

        public async Task<bool> MoveDown(int pos)
            {
            // The last item cannot move down and returns false unsaved; otherwise Position values
            // swap with the item below.
            if (pos == Items.Count - 1)
                return false;

            Items[pos].Position++;
            Items[pos+1].Position--;

            await CustomWorkoutItemService.Update(Items, true);
            return true;
            }

        public async Task Move(int from, int to)
        {
            if (from == to)
                return;

            // Example with positions equal to indexes 0..4 and Move(1,3): step is -1, item 1 gets
            // 3, then item 3 drops to 2 and item 2 to 1, and the loop stops at pos 1. Moving up,
            // e.g. Move(3,1), uses step +1 to push items 1 and 2 down one. Only Position values
            // change; the list order is left as it is.
            var step = from < to ? -1 : 1;

            Items[from].Position = to;

            for (int pos = to; pos != from; pos += step)
            {
                Items[pos].Position += step;
            }

            await CustomWorkoutItemService.Update(Items, true);

        }
    }
}
