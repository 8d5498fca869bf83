using Microsoft.WindowsAzure.MobileServices;
using MvvmCross.Platform;
using MvvmCross.Plugins.File;
using System.Threading.Tasks;

namespace Ralsavik.Core
{
    public interface IAzureSpecificService
    {
        /// <summary>
        /// Sign-in is platform specific, so the client is passed in rather than held here.
        /// </summary>
        Task<MobileServiceUser> Login(IMobileServiceClient client, MobileServiceAuthenticationProvider provider);

        Task Logout(IMobileServiceClient client);

        /// <summary>
        /// Returns a string path for the file, created empty if missing, which a caller can use as
        /// the location of the local store.
        /// </summary>
        string CreateFile(string path);

        void Init();

    }
}
