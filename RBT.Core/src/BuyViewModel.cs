/*
 * Backs the pro-edition purchase screen. The constructor resolves the user and pro-edition
 * services, subscribes to the verification event, starts verification and shows the current price.
 * When verification reports, the handler copies the pro flag into the user service, refreshes
 * Price and raises a change for IsPro, which reads straight from the user service. BuyPro and
 * Restore forward to the pro-edition service's Buy and Restore.
 */
using Ralsavik.Core;
using MvvmCross.Platform;
using RBT.Core.ViewModels;
using System;

namespace RBT.Core
{
    public class BuyViewModel : BaseViewModel
    {
        public override string Title
        {
            get { return Strings.Buy; }
        }

        IUserService UserService { get; set; }
        IProEditionService ProEditionService { get; set; }

        public BuyViewModel()
        {
            UserService = Mvx.Resolve<IUserService>();
            ProEditionService = Mvx.Resolve<IProEditionService>();

            // Subscribing before Verify means a result raised during that call is still handled.
            ProEditionService.IsProVerified += _storeService_IsProVerified;
            ProEditionService.Verify();

            // Starting price, which is replaced once verification reports.
            Price = ProEditionService.Price;
        }

        private string _Price;

        public string Price
        {
            get { return _Price; }
            set
            {
                _Price = value;
                RaisePropertyChanged(() => Price);
            }
        }

        void _storeService_IsProVerified(object sender, ProEventArgs e)
        {
            UserService.IsPro = e.IsPro;

            Price = ProEditionService.Price;

            RaisePropertyChanged(() => IsPro);
        }

        public bool IsPro
        {
            get { return UserService.IsPro; }
        }

        public bool IsSpecial
        {
            get { return !UserService.IsPro && DateTime.Now.IsSmallerDate(new DateTime(2015, 9, 2)); }
        }

        public MvvmCross.Core.ViewModels.IMvxCommand BuyPro
        {
            get
            {
                // Each read of this property builds a new command instance.
                return new MvvmCross.Core.ViewModels.MvxCommand(DoBuyPro);
            }
        }

        private void DoBuyPro()
        {
            ProEditionService.Buy();
        }

        public MvvmCross.Core.ViewModels.IMvxCommand Restore
        {
            get
            {
                return new MvvmCross.Core.ViewModels.MvxCommand(DoRestore);
            }
        }

        private void DoRestore()
        {
            ProEditionService.Restore();
        }
    }
}
