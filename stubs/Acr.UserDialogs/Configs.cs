// Stand-in for Acr.UserDialogs 6.x (AlertConfig, ConfirmConfig, ActionSheetConfig, PromptConfig, PromptResult, InputType): dialog settings and results.
using System;
using System.Collections.Generic;

namespace Acr.UserDialogs
{
	public class AlertConfig
	{
		public static string DefaultOkText { get; set; } = "OK";

		public string Title { get; set; }
		public string Message { get; set; }
		public string OkText { get; set; } = DefaultOkText;
		// Called when the alert is dismissed.
		public Action OnAction { get; set; }
	}

	public class ConfirmConfig
	{
		public string Title { get; set; }
		public string Message { get; set; }
		public string OkText { get; set; } = "OK";
		public string CancelText { get; set; } = "Cancel";
		// true for OK, false for cancel.
		public Action<bool> OnAction { get; set; }
	}

	public class ActionSheetOption
	{
		public ActionSheetOption(string text, Action action)
		{
			Text = text;
			Action = action;
		}

		public string Text { get; }
		public Action Action { get; }
	}

	public class ActionSheetConfig
	{
		public string Title { get; set; }
		public IList<ActionSheetOption> Options { get; } = new List<ActionSheetOption>();

		// The icon is accepted for the callers' three-argument form; it is not shown.
		public ActionSheetConfig Add(string text, Action action = null, string icon = null)
		{
			Options.Add(new ActionSheetOption(text, action));
			return this;
		}
	}

	public enum InputType
	{
		Default
	}

	public class PromptConfig
	{
		public string Title { get; set; }
		public string Text { get; set; }
		public InputType InputType { get; set; }
		public bool IsCancellable { get; set; }
		public string OkText { get; set; } = "OK";
		public string CancelText { get; set; } = "Cancel";
		public Action<PromptResult> OnAction { get; set; }
	}

	public class PromptResult
	{
		public PromptResult(bool ok, string text)
		{
			Ok = ok;
			Text = text;
		}

		public bool Ok { get; }
		public string Text { get; }
	}
}
