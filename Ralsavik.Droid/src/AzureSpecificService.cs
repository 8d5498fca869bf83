/*
 * Android side of the Azure Mobile Services contract. Login and logout pass straight to the
 * client, and login borrows the foreground activity from MvvmCross. Init runs the SDK's platform
 * setup. CreateFile resolves a name under the app's personal folder and makes sure a file exists
 * there.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using Ralsavik.Core;
using Microsoft.WindowsAzure.MobileServices;
using System.Threading.Tasks;
using System.IO;
using System;

namespace Ralsavik.Droid
{
    public class AzureSpecificService : IAzureSpecificService
    {
        public async Task<MobileServiceUser> Login(IMobileServiceClient client, MobileServiceAuthenticationProvider provider)
        {
            // LoginAsync needs an activity to show the provider's sign-in screen, so the current
            // top activity is resolved at call time.
            return await client.LoginAsync(Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity, provider);
        }

        public async Task Logout(IMobileServiceClient client)
        {
            await client.LogoutAsync();
        }

        public string CreateFile(string path)
        {
		    path = Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), path);
		    // An existing file is left untouched. Dispose releases the handle File.Create opens.
		    if(!File.Exists(path))
		    {
				File.Create(path).Dispose();
		    }
		    return path;
        }

        public void Init()
        {
			Microsoft.WindowsAzure.MobileServices.CurrentPlatform.Init();
        }
    }
}
