/*
 * Drives the sign-in screen. Each of the four commands starts a provider login against the mobile
 * service client without waiting for it. When the login returns a non-empty user id, that id is
 * handed to the user service. The view model closes itself only when a User change is published
 * and the user service then reports the user as signed in.
 */
using System;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace RBT.Core
{
    public class LoginViewModel : BaseViewModel
    {
        public override string Title { get { return Strings.LogIn; } }

        private IUserService UserService { get;}
        private IAzureService AzureService { get;}
        private IAzureSpecificService AzureSpecService { get;}

        public LoginViewModel()
            : base()
        {
            UserService = Mvx.Resolve<IUserService>();
            AzureService = Mvx.Resolve<IAzureService>();
            AzureSpecService = Mvx.Resolve<IAzureSpecificService>();

            // Closing is driven by this subscription rather than by SignIn, so the screen closes
            // on any published User change that leaves the user signed in.
            SubscribeModel<User>(OnUserChanged);
        }

        private void OnUserChanged()
        {
            if (UserService.IsSignedIn)
                Close(this);
        }

        public IMvxCommand SignInGoogleCmd
        {
            get
            {
                // Each read builds a new command; the sign-in task runs without being awaited, so
                // the command returns at once.
                return new MvxCommand(() => SignIn(MobileServiceAuthenticationProvider.Google).Forget());
            }
        }

        public IMvxCommand SignInFacebookCmd
        {
            get
            {
                return new MvxCommand(() => SignIn(MobileServiceAuthenticationProvider.Facebook).Forget());
            }
        }

        public IMvxCommand SignInTwitterCmd
        {
            get
            {
                return new MvxCommand(() => SignIn(MobileServiceAuthenticationProvider.Twitter).Forget());
            }
        }

        public IMvxCommand SignInMicrosoftCmd
        {
            get
            {
                return new MvxCommand(() => SignIn(MobileServiceAuthenticationProvider.MicrosoftAccount).Forget());
            }
        }

        private async Task SignIn(MobileServiceAuthenticationProvider provider)
        {
            try
            {
                // Any exception from the provider login or from UserService.Login is caught below
                // and ignored, leaving the screen open.
                var user = await AzureSpecService.Login(AzureService.Client, provider);
                string userId = user.UserId;
                if (!String.IsNullOrEmpty(userId))
                    await UserService.Login(userId);
            }
            catch (Exception)
            {
            }
        }
    }
}
