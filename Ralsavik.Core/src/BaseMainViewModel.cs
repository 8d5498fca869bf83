using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace Ralsavik.Core
{
	/// <summary>
	/// Main view model is just a shell whose real job is to save and restore state and display detail and navigation view model sub.
	/// </summary>
	public abstract class BaseMainViewModel : BaseViewModel
	{
		public abstract void ShowMenuAndFirstDetail();
    }

    public abstract class BaseMainViewModel<TNavigationViewModel, TFirstViewModel> : BaseMainViewModel
        where TNavigationViewModel : IMvxViewModel
        where TFirstViewModel : IMvxViewModel
	{
		public override void ShowMenuAndFirstDetail()
		{
			// Menu is shown before the first detail so the detail's start message reaches the
			// menu.
			ShowViewModel<TNavigationViewModel>();
			ShowViewModel<TFirstViewModel>();
		}
        
        /*
		 save and Restore state 
		 */
		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
           
			base.SaveStateToBundle(bundle);

            Mvx.Resolve<IBaseUserService>().SaveStateToBundle(bundle);
        }


		protected async override void ReloadFromBundle(IMvxBundle state)  
		{
			base.ReloadFromBundle(state);

			// Flag is set before the await so other code sees restoring in progress while the sync
			// context initializes.
			Mvx.Resolve<IBaseUserService>().IsRestoring = true;
			
            await WaitForSyncContext();
			
            // User state is applied only after the sync context is ready, so its records can be
            // loaded.
            Mvx.Resolve<IBaseUserService>().ReloadFromBundle(state);
            
		}
	}
}
