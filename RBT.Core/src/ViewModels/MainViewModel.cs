using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Acr.UserDialogs;
using Ralsavik.Core;
using RBT.Core;

namespace RBT.Core.ViewModels
{
	public class MainViewModel: BaseMainViewModel<MainNavigationViewModel, SelectCustomViewModel>
	{
		readonly IUserService UserService;
		readonly IProEditionService ProEditionService;

		#region Constructors
		public MainViewModel ()
			:base()
		{
			UserService = Mvx.Resolve<IUserService> ();
			ProEditionService = Mvx.Resolve<IProEditionService>();
			// Resolved only so the watch service is created at startup.
			Mvx.Resolve<IWatchService>();

			// Handler is attached before Verify so a result raised during verification is not
			// missed.
			ProEditionService.IsProVerified += IsProVerified;
			//trigger is pro verification process async
			ProEditionService.Verify ();
		}

		void IsProVerified (object sender, ProEventArgs e)
		{
			UserService.IsPro = e.IsPro;
		}
		#endregion
	}
}
