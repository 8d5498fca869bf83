/*
 * Edits the band held in BandService.Current, creating and adding an empty band on start when none
 * is set. Weights are stored in pounds. Each number dialog shows them in the user's unit through
 * GetWeightFromLbs, and the result is turned back through GetWeightInLbs before BandService.Update
 * saves the band. The min and max setters keep MinWeight no greater than MaxWeight. Display
 * strings and the unit system come from UserService, so the view shows weights in the user's
 * chosen units.
 */
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.UI;
using System;

namespace RBT.Core.ViewModels
{
    public class AddBandViewModel : BaseViewModel
    {
        public override string Title
        {
            get { return Strings.EditBand; }
        }

        IBandService BandService { get; }
        IUserService UserService { get; }

        public AddBandViewModel()
        {
            BandService = Mvx.Resolve<IBandService>();
            UserService = Mvx.Resolve<IUserService>();
            // Re-raises this view model's bound properties whenever a Band model changes, so the
            // weight strings and colour refresh after each Update below.
            SubscribeModel<Band>(Raise.All);
            // Puts Delete in the menu; it uses the same command as the Delete property further
            // down.
            AddMenuItem(Strings.Delete, "ic_delete_white_24dp", Delete, true);
        }

        /// <summary>
        /// Reads BandService.Current on every access rather than caching it, so the band set in
        /// Start and any later replacement are both seen.
        /// </summary>
        Band Band { get { return BandService.Current; } }

        /// <summary>
        /// Declared async void because it overrides Start, so callers cannot await the band
        /// creation.
        /// </summary>
        public override async void Start()
        {
            base.Start();

            // Waits for the UI sync context before touching the service, so the new band is
            // created and added on that context.
            await WaitForSyncContext();

            if (Band == null)
            {
                BandService.Current = new Band();
                // The band is added at once, so closing the screen without edits still leaves a
                // default band stored.
                BandService.Add(Band, true);
            }
        }

        public MvxColor Color
        {
            get { return Band.Color; }
        }

        public IMvxCommand SelectColorCmd
        {
            get { return new MvxCommand(SelectColor); }
        }

        void SelectColor()
        {
            var colorConfig = new ColorConfig
            {
                Title = Strings.Color,
                Color = Color,
                OnAction = res =>
                {
                    if (res.Ok)
                    {
                        Band.Color = res.Color;
                        BandService.Update(Band, true);
                    }
                }
            };

            MuUserDialogs.Instance.Prompt(colorConfig);
        }

        public IMvxCommand SelectMinResistanceCmd
        {
            get { return new MvxCommand(SelectMinResistance); }
        }

        void SelectMinResistance()
        {
            var config = new NumberConfig
            {
                Title = Strings.MinResistance,
                Value = (int)Math.Round(UserService.GetWeightFromLbs(Band.MinWeight)),
                MinValue = 1,
                OnAction = res =>
                {
                    if (res.Ok)
                    {
                        Band.MinWeight = UserService.GetWeightInLbs(res.FloatValue);
                        // Pushes MaxWeight up to keep the pair ordered, e.g. min set to 30 lbs
                        // with max 20 lbs leaves both at 30.
                        if (Band.MinWeight > Band.MaxWeight)
                        {
                            Band.MaxWeight = Band.MinWeight;
                        }
                        BandService.Update(Band, true);
                    }
                }
            };

            // Metric users get a float dialog in 0.5 steps from 0.5 upward, seeded with the
            // unrounded value.
            if (UserService.User.CurrentUnitSystem == RBT.Core.UnitSystem.Metric)
            {
                config.IsFloat = true;
                config.MinFloatValue = 0.5f;
                config.FloatStep = 0.5f;
                config.FloatValue = UserService.GetWeightFromLbs(Band.MinWeight);
            }

            MuUserDialogs.Instance.Prompt(config);
        }

        public IMvxCommand SelectMaxResistanceCmd
        {
            get { return new MvxCommand(SelectMaxResistance); }
        }

        void SelectMaxResistance()
        {
            var config = new NumberConfig
            {
                Title = Strings.MaxResistance,
                Value = (int)Math.Round(UserService.GetWeightFromLbs(Band.MaxWeight)),
                MinValue = 1,
                OnAction = res =>
                {
                    if (res.Ok)
                    {
                        Band.MaxWeight = UserService.GetWeightInLbs(res.FloatValue);
                        // Mirror of the min case: lowering max below min pulls min down to the
                        // same value.
                        if (Band.MinWeight > Band.MaxWeight)
                        {
                            Band.MinWeight = Band.MaxWeight;
                        }
                        BandService.Update(Band, true);
                    }
                }
            };
            if (UserService.User.CurrentUnitSystem == RBT.Core.UnitSystem.Metric)
            {
                config.IsFloat = true;
                config.MinFloatValue = 0.5f;
                config.FloatStep = 0.5f;
                config.FloatValue = UserService.GetWeightFromLbs(Band.MaxWeight);
            }

            MuUserDialogs.Instance.Prompt(config);
        }

        public IMvxCommand SelectAverageResistanceCmd
        {
            get { return new MvxCommand(SelectAverageResistance); }
        }

        void SelectAverageResistance()
        {
            var config = new NumberConfig
            {
                Title = Strings.AverageResistance,
                Value = (int)Math.Round(UserService.GetWeightFromLbs((Band.MinWeight + Band.MaxWeight) / 2f)),
                MinValue = 1,
                OnAction = res =>
                {
                    if (res.Ok)
                    {
                        // Setting an average collapses the range, so min and max both take the
                        // single entered weight.
                        Band.MinWeight = UserService.GetWeightInLbs(res.FloatValue);
                        Band.MaxWeight = UserService.GetWeightInLbs(res.FloatValue);
                        BandService.Update(Band, true);
                    }
                }
            };
            if (UserService.User.CurrentUnitSystem == RBT.Core.UnitSystem.Metric)
            {
                config.IsFloat = true;
                config.MinFloatValue = 0.5f;
                config.FloatStep = 0.5f;
                config.FloatValue = UserService.GetWeightFromLbs((Band.MinWeight + Band.MaxWeight) / 2f);
            }

            MuUserDialogs.Instance.Prompt(config);
        }

        public string MinResistance
        {
            get { return UserService.GetWeightStr(Band.MinWeight); }
        }

        public string MaxResistance
        {
            get { return UserService.GetWeightStr(Band.MaxWeight); }
        }

        public string AverageResistance
        {
            // Unlike the two strings above, this is formatted from both weights together.
            get { return UserService.BandWeightStr(Band.MinWeight, Band.MaxWeight); }
        }

        public IMvxCommand Delete
        {
            get { return new MvxCommand(DoDelete); }
        }

        void DoDelete()
        {
            // Removes the band and then closes this screen, since there is nothing left to edit.
            BandService.Delete(Band, true);
            Close(this);
        }

        public string UnitSystem
        {
            get { return UserService.CurrentUnitSystemStr; }
        }

        public bool Is1Measure
        {
            get { return UserService.User.IsBand1Measure; }
        }
    }
}
