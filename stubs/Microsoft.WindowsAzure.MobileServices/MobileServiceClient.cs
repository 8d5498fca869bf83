// Stand-in for Azure Mobile Apps client 3.x (MobileServiceClient, sign-in): the sign-in is local, the sync goes to the backend replacement.
using System;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices.Sync;

namespace Microsoft.WindowsAzure.MobileServices
{
	public enum MobileServiceAuthenticationProvider
	{
		MicrosoftAccount,
		Google,
		Twitter,
		Facebook
	}

	public class MobileServiceUser
	{
		public MobileServiceUser(string userId)
		{
			UserId = userId;
		}

		public string UserId { get; set; }
	}

	public interface IMobileServiceClient
	{
		Task<MobileServiceUser> LoginAsync(MobileServiceAuthenticationProvider provider);

		Task LogoutAsync();
	}

	public class MobileServiceClient : IMobileServiceClient
	{
		readonly MobileServiceSyncContext _context;

		public MobileServiceClient(string applicationUrl)
		{
			// The backend keeps one store per application host.
			_context = new MobileServiceSyncContext(new Uri(applicationUrl).Host);
		}

		public IMobileServiceSyncContext SyncContext => _context;

		public MobileServiceUser CurrentUser { get; set; }

		public IMobileServiceSyncTable<T> GetSyncTable<T>()
		{
			return new MobileServiceSyncTable<T>(_context);
		}

		// Sign-in stand-in: no provider is asked; the user id is the provider and this machine's user name.
		public async Task<MobileServiceUser> LoginAsync(MobileServiceAuthenticationProvider provider)
		{
			CurrentUser = new MobileServiceUser(provider + ":" + Environment.UserName);
			return CurrentUser;
		}

		public async Task LogoutAsync()
		{
			CurrentUser = null;
		}
	}

	public class MobileServicePushFailedException : Exception
	{
		public MobileServicePushFailedException(Exception inner) : base("Push failed: " + inner.Message, inner)
		{
		}
	}
}
