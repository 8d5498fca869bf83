// Stand-in for the Azure Mobile Apps client 3 Android part (CurrentPlatform, LoginAsync with a Context): sign-in goes to the client's sign-in stand-in.
using System.Threading.Tasks;
using Android.Content;

namespace Microsoft.WindowsAzure.MobileServices
{
	public static class CurrentPlatform
	{
		// Nothing to set up: the stand-in client needs no platform services.
		public static void Init()
		{
		}
	}

	public static class MobileServiceClientExtensions
	{
		public static Task<MobileServiceUser> LoginAsync(this IMobileServiceClient client, Context context, MobileServiceAuthenticationProvider provider)
		{
			return client.LoginAsync(provider);
		}
	}
}
