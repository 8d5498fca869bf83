// Stand-in for Acr.UserDialogs 6.x (UserDialogs, IUserDialogs): the static entry point and the dialog calls the app makes.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
	public static class UserDialogs
	{
		// Set by the platform's setup (the Android host assigns its UserDialogsImpl).
		public static IUserDialogs Instance { get; set; }
	}

	public interface IUserDialogs
	{
		IDisposable Alert(string message, string title = null, string okText = null);
		Task AlertAsync(string message, string title = null, string okText = null);
		IDisposable Confirm(ConfirmConfig config);
		IDisposable ActionSheet(ActionSheetConfig config);
		IDisposable Prompt(PromptConfig config);
		void ShowLoading(string title = null);
		void HideLoading();
	}
}
