// Stand-in for Acr.UserDialogs 6.x (AbstractUserDialogs): convenience overloads built on the config calls a platform overrides.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
	public abstract class AbstractUserDialogs : IUserDialogs
	{
		public abstract IDisposable Alert(AlertConfig config);
		public abstract IDisposable Confirm(ConfirmConfig config);
		public abstract IDisposable ActionSheet(ActionSheetConfig config);
		public abstract IDisposable Prompt(PromptConfig config);
		public abstract void ShowLoading(string title = null);
		public abstract void HideLoading();

		public virtual IDisposable Alert(string message, string title = null, string okText = null)
		{
			return Alert(new AlertConfig { Message = message, Title = title, OkText = okText ?? AlertConfig.DefaultOkText });
		}

		// Completes when the user dismisses the alert.
		public virtual Task AlertAsync(string message, string title = null, string okText = null)
		{
			var tcs = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
			Alert(new AlertConfig
			{
				Message = message,
				Title = title,
				OkText = okText ?? AlertConfig.DefaultOkText,
				OnAction = () => tcs.TrySetResult(null)
			});
			return tcs.Task;
		}
	}
}
