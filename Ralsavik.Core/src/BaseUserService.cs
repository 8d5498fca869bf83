/*
 * Manages the one current user record in a sync table, keeping the user's id and pro flag in a
 * local settings file. Reload looks up the stored id, optionally pulling that user first; if no
 * row is found and pulling was asked for, it inserts a new user, stores its id and runs OnSetup.
 * It then publishes a change message and calls the ReloadData hook. Login pulls by token and
 * either adopts the matching record or stamps the token on the current user. SaveUser and that
 * Login branch start a server push without awaiting it.
 */
using System;
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using Microsoft.WindowsAzure.MobileServices;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using MvvmCross.Platform;

namespace Ralsavik.Core
{
	public abstract class BaseUserService<TModel> : BaseSettingsService, IBaseUserService<TModel>, IBaseUserService
		where TModel : BaseUserModel, new()
	{
		const string UserSettingsFile = "UserSettings";

		TModel _currentUser;
		public UserSettings UserSettings { get; }

		protected Microsoft.WindowsAzure.MobileServices.Sync.IMobileServiceSyncTable<TModel> Table { get; }

		public BaseUserService() : base()
		{
			UserSettings = CreateSettings<UserSettings>(UserSettingsFile);
			Table = AzureService.GetSyncTable<TModel>();
		}

		void SetUserId(string guid)
		{
			UserSettings.UserId = guid;
			Save(UserSettings, UserSettingsFile);
		}

		protected virtual async Task OnSetup()
		{
			await Task.FromResult(true);
		}

		public async Task Reload(bool pull, bool wait = true)
		{
			// Any exception ends the reload silently, so callers cannot tell a failed pull from a
			// successful one.
			try
			{
				if (pull && !string.IsNullOrEmpty(UserId))
					await Table.PullUserAsync(UserId);

				_currentUser = await Table.FirstOrDefault(e => e.Id == UserId);

				if (_currentUser == null)
				{
					// Without a pull, a missing user leaves _currentUser null and skips the
					// message and ReloadData.
					if (!pull)
						return;

					_currentUser = new TModel();

					await Table.InsertAsync(_currentUser);

					// Storing the new row's id lets later reloads find this user instead of
					// inserting another.
					SetUserId(_currentUser.Id);

					await OnSetup();

				}


				Messenger.Publish<ModelChangedMsg<TModel>>(new ModelChangedMsg<TModel>());
				await ReloadData(pull, wait);
			}
			catch (Exception)
			{
			}
		}

		protected virtual async Task ReloadData(bool pull, bool wait)
		{
			await Task.FromResult(true);
		}

		public async Task SaveUser()
		{
			await Table.UpdateAsync(_currentUser);
			Messenger.Publish<ModelChangedMsg<TModel>>(new ModelChangedMsg<TModel>());
			// SaveUser returns once the local update and message are done, without waiting for the
			// push.
			AzureService.PushAsync().Forget();
		}

		public async Task Logout()
		{
			// With the id cleared, the reload skips the user pull; if no row matches the empty id,
			// it inserts a new user and stores that id.
			SetUserId("");
			await Reload(true);
		}

		public bool IsPro
		{
			get { return UserSettings.IsPro; }
			set
			{
				// Equal values return early, so the file is not written and no message is sent.
				if (UserSettings.IsPro == value) return;
				UserSettings.IsPro = value;
				Save(UserSettings, UserSettingsFile);
				Messenger.Publish<IsProChangedMsg>(new IsProChangedMsg());
			}
		}

		public async Task Login(string token)
		{
			var query = Table.CreateQuery();
			query.Parameters["AzureToken"] = token;
			var queryName = $"AzureToken{token}";
			// Query names are cut to their last 50 characters, keeping the token's end, as the user
			// pulls keep the user id's end.
			if (queryName.Length > 50) queryName = queryName.Substring(queryName.Length - 50, 50);
			await Table.PullAsync(queryName, query);

			// The lookup runs on the local table after the pull, so a token held by another record
			// switches the app to that record.
			var user = await Table.FirstOrDefault(e => e.AzureToken == token);

			if (user != null)
			{
				_currentUser = user;
				SetUserId(_currentUser.Id);
				Messenger.Publish<ModelChangedMsg<TModel>>(new ModelChangedMsg<TModel>());
				await ReloadData(true, true);
			}
			else
			{
				// No record holds this token, so it is attached to the user already loaded by
				// Reload.
				_currentUser.AzureToken = token;
				await Table.UpdateAsync(_currentUser);
				SetUserId(_currentUser.Id);
				Messenger.Publish<ModelChangedMsg<TModel>>(new ModelChangedMsg<TModel>());
				AzureService.PushAsync().Forget();
			}
		}

		public TModel User
		{
			get { return _currentUser; }
		}

		public bool IsSignedIn
		{
			get { return !string.IsNullOrEmpty(_currentUser?.AzureToken); }
		}

		public bool IsUserLoaded
		{
			get { return _currentUser != null; }
		}

		public string UserId
		{
			get
			{
				return UserSettings.UserId;
			}
		}

		public abstract void SaveStateToBundle(IMvxBundle bundle);
		public abstract void ReloadFromBundle(IMvxBundle state);

		public Type UserType => typeof(TModel);

		public bool IsRestoring { get; set; }
	}
}
