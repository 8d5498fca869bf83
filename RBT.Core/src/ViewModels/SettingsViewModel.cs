/*
 * Shows the user's settings as labels and changes them through dialogs: the unit system, body
 * weight, and four times in seconds for changing sides, changing position, changing bands and
 * default rest. Each select method opens a dialog whose callback, only when the result is OK,
 * writes the new value onto the user held by the user service and then saves that user, so a
 * cancelled dialog changes nothing. The unit choice goes through an action sheet and is skipped
 * when unchanged; the others use number prompts seeded with the current value. Each label re-reads
 * the same user on every get.
 */
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ActionSheetConfig = Acr.UserDialogs.ActionSheetConfig;
using UserDialogs = Acr.UserDialogs.UserDialogs;

namespace RBT.Core.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        public override string Title
        {
            get { return Strings.Settings; }
        }

        /// <summary>
        /// Resolved once in the constructor; every label and callback goes through this service.
        /// </summary>
        IUserService UserService { get; }

        public SettingsViewModel()
        {
            UserService = Mvx.Resolve<IUserService>();
            // User changes refresh every label.
            SubscribeModel<User>(Raise.All);
        }

        public string AddTimeChangingBands
        {
            // The time settings are shown as whole seconds with a unit label.
            get { return UserService.User.AddTimeChangingBands + " " + Strings.secs; }
        }

        public string AddTimeChangingPosition
        {
            get { return UserService.User.AddTimeChangingPosition + " " + Strings.secs; }
        }

        public string TimeToChangeSides
        {
            get { return UserService.User.TimeToChangeSides + " " + Strings.secs; }
        }

        /// <summary>
        /// Formatting comes from the user service, the same service that converts band weights on
        /// the band screen.
        /// </summary>
        public string Weight
        {
            get { return UserService.WeightStr; }
        }

        public string DefaultRestTime
        {
            get { return UserService.User.DefaultRestTime + " " + Strings.secs; }
        }

        public string CurrentUnits
        {
            get { return UserService.CurrentUnitSystemStr; }
        }

        public IMvxCommand SelectUnitsCmd
        {
            get { return new MvxCommand(SelectUnits); }
        }

        /// <summary>
        /// Offers two entries, pounds mapped to Imperial and kilograms to Metric; each entry calls
        /// SelectUnit with its system.
        /// </summary>
        void SelectUnits()
        {
            var config = new ActionSheetConfig();
            config.Title = Strings.SelectUnit;

            config.Add(Strings.lbs, () => SelectUnit(RBT.Core.UnitSystem.Imperial));
            config.Add(Strings.kgs, () => SelectUnit(RBT.Core.UnitSystem.Metric));

            UserDialogs.Instance.ActionSheet(config);
        }

        void SelectUnit(RBT.Core.UnitSystem system)
        {
            // Picking the unit already in use does nothing, so the user is not saved again.
            if (UserService.User.CurrentUnitSystem == system) return;

            // Only the unit changes; weights stay stored in pounds and are shown in the new unit.
            UserService.User.CurrentUnitSystem = system;

            // Saving persists the new unit; the labels on this screen and the band screen read it
            // on their next get.
            UserService.SaveUser();
        }

        public IMvxCommand SelectWeightCmd
        {
            get { return new MvxCommand(SelectWeight); }
        }

        /// <summary>
        /// Seeded with the service's current weight and given a minimum of 1, the only minimum set
        /// among this screen's prompts.
        /// </summary>
        void SelectWeight()
        {
            var config = new NumberConfig
            {
                Title = Strings.EnterWeight,
                Value = UserService.Weight,
                MinValue = 1,
                OnAction = res =>
                {
                    if (res.Ok)
                    {
                        // The integer value is used here, unlike the band prompts, which read the
                        // float value.
                        UserService.Weight = res.Value;
                        UserService.SaveUser();
                    }
                }
            };

            MuUserDialogs.Instance.Prompt(config);
        }

        public IMvxCommand SelectTimeToChangeSidesCmd
        {
            get { return new MvxCommand(SelectTimeToChangeSides); }
        }

        void SelectTimeToChangeSides()
        {
            // Seeded with the stored seconds; no minimum value is set, and the same holds for the
            // other three time prompts.
            var config = new NumberConfig
            {
                Title = Strings.TimeChangeSide,
                Value = UserService.User.TimeToChangeSides,
                OnAction = res =>
                {
                    if (res.Ok)
                    {
                        // The value is assigned before SaveUser so the save includes it; the three
                        // other time callbacks follow the same order.
                        UserService.User.TimeToChangeSides = res.Value;

                        UserService.SaveUser();
                    }
                },
            };

            MuUserDialogs.Instance.Prompt(config);
        }

        public IMvxCommand SelectAddTimeChangingPositionCmd
        {
            get { return new MvxCommand(SelectAddTimeChangingPosition); }
        }

        void SelectAddTimeChangingPosition()
        {
            // Edits AddTimeChangingPosition, the value behind the label of the same name.
            var config = new NumberConfig
            {
                Title = Strings.TimeChangePosition,
                Value = UserService.User.AddTimeChangingPosition,
                OnAction = res =>
                {
                    if (res.Ok)
                    {
                        UserService.User.AddTimeChangingPosition = res.Value;

                        UserService.SaveUser();
                    }
                }
            };

            MuUserDialogs.Instance.Prompt(config);
        }

        public IMvxCommand SelectAddTimeChangingBandsCmd
        {
            get { return new MvxCommand(SelectAddTimeChangingBands); }
        }

        void SelectAddTimeChangingBands()
        {
            // Edits AddTimeChangingBands, read back by the AddTimeChangingBands label.
            var config = new NumberConfig
            {
                Title = Strings.TimeChangeBands,
                Value = UserService.User.AddTimeChangingBands,
                OnAction = res =>
                {
                    if (res.Ok)
                    {
                        UserService.User.AddTimeChangingBands = res.Value;

                        UserService.SaveUser();
                    }
                }
            };

            MuUserDialogs.Instance.Prompt(config);
        }

        public IMvxCommand SelectDefaultRestTimeCmd
        {
            get { return new MvxCommand(SelectDefaultRestTime); }
        }

        void SelectDefaultRestTime()
        {
            // Edits the default rest time; like the other time values it is stored as whole
            // seconds from the prompt's integer result.
            var config = new NumberConfig
            {
                Title = Strings.TimeRest,
                Value = UserService.User.DefaultRestTime,
                OnAction = res =>
                {
                    if (res.Ok)
                    {
                        UserService.User.DefaultRestTime = res.Value;

                        UserService.SaveUser();
                    }
                }
            };

            MuUserDialogs.Instance.Prompt(config);
        }
    }
}
