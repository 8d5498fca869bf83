/*
 * Shows and edits the user's training equipment: door anchor and ankle strap flags, how many bands
 * may be stacked, whether band tension is entered as one average or as a min/max pair, and the
 * list of bands. The user settings are read from and written straight to the user held by the user
 * service, and each change is saved at once. Adding or editing a band sets the band service's
 * current band and then opens the band screen, which edits whatever band is current.
 */
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System.Collections.Generic;
using System.Linq;
using UserDialogs = Acr.UserDialogs.UserDialogs;

namespace RBT.Core.ViewModels
{
    public class EquipmentViewModel : BaseViewModel
    {
        public override string Title
        {
            get { return Strings.Equipment; }
        }

        /// <summary>
        /// Both services are resolved once in the constructor and kept for the life of the screen.
        /// </summary>
        IBandService BandService { get; }
        IUserService UserService { get; }

        public EquipmentViewModel()
        {
            UserService = Mvx.Resolve<IUserService>();
            BandService = Mvx.Resolve<IBandService>();

            // Band changes refresh the Bands list; user changes refresh every label.
            SubscribeModel<Band>("Bands");
            SubscribeModel<User>(Raise.All);
        }

        public int NbBands
        {
            get { return UserService.User.MaxStackBands; }
        }

        /// <summary>
        /// The setter writes to the user and saves on every set, even when the value is unchanged;
        /// the ankle strap setter works the same way.
        /// </summary>
        public bool DoorAnchor
        {
            get { return UserService.User.HasDoorAnchor; }

            set
            {
                UserService.User.HasDoorAnchor = value;
                UserService.SaveUser();
            }
        }

        public bool AnkleStrap
        {
            get { return UserService.User.HasAnkleStrap; }

            set
            {
                UserService.User.HasAnkleStrap = value;
                UserService.SaveUser();
            }
        }

        public List<BandViewModel> Bands
        {
            get
            {
                // Builds a new list of wrappers on every read.
                return BandService.All.Select(b => new BandViewModel(b)).ToList();
            }
        }

        /// <summary>
        /// Passes a null wrapper, which DoEdit turns into a cleared current band.
        /// </summary>
        public IMvxCommand AddBand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    DoEdit(null);
                });
            }
        }

        public IMvxCommand EditBand
        {
            get
            {
                return new MvxCommand<object>(item =>
                {
                    // Items that are not band wrappers are ignored.
                    if (item is BandViewModel bandViewModel)
                    {
                        DoEdit(bandViewModel);
                    }
                });
            }
        }

        /// <summary>
        /// The current band is set before the band screen is shown because that screen reads it
        /// when it starts.
        /// </summary>
        void DoEdit(BandViewModel bandViewModel)
        {
            // A null wrapper clears the current band, so the band screen starts empty and creates
            // a new one.
            BandService.Current = bandViewModel?.Band;

            ShowViewModel<AddBandViewModel>();
        }

        public IMvxCommand SelectNbBandsCmd
        {
            get { return new MvxCommand(SelectNbBands); }
        }

        void SelectNbBands()
        {
            var config = new Acr.UserDialogs.ActionSheetConfig();
            config.Title = Strings.SelectNumberBands;

            // The number of stacked bands can only be 1, 2 or 3.
            config.Add("1", () => SelectMaxBands(1));
            config.Add("2", () => SelectMaxBands(2));
            config.Add("3", () => SelectMaxBands(3));

            UserDialogs.Instance.ActionSheet(config);
        }

        /// <summary>
        /// Stores the chosen count and saves; the NbBands label reads this same value.
        /// </summary>
        void SelectMaxBands(int number)
        {
            UserService.User.MaxStackBands = number;
            UserService.SaveUser();
        }

        /// <summary>
        /// The label text matches the two action-sheet entries offered by SelectBandTensionType.
        /// </summary>
        public string BandTensionType
        {
            get
            {
                // False means separate min and max values; true means one average value.
                if (!UserService.User.IsBand1Measure) return Strings.minmax;
                return Strings.Avarage;
            }
        }

        public IMvxCommand SelectBandTensionTypeCmd
        {
            get { return new MvxCommand(SelectBandTensionType); }
        }

        void SelectBandTensionType()
        {
            var config = new Acr.UserDialogs.ActionSheetConfig();
            config.Title = Strings.BandTensionType;

            config.Add(Strings.minmax, () => SelectBandTension(false));
            config.Add(Strings.Avarage, () => SelectBandTension(true));

            UserDialogs.Instance.ActionSheet(config);
        }

        /// <summary>
        /// This flag also feeds Is1Measure on the band screen, which reads the same user setting.
        /// </summary>
        void SelectBandTension(bool is1Measure)
        {
            UserService.User.IsBand1Measure = is1Measure;
            UserService.SaveUser();
        }
    }
}
