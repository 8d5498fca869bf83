/*
 * Options for a color prompt: the texts, the title, the starting color and the callback that
 * receives a ColorPromptResult.
 */
using System;
using MvvmCross.Platform.UI;

namespace Ralsavik.Core
{
	public class ColorConfig
	{

		/// <summary>
		/// Defaults to an "OK" button, the shared localized cancel text and a prompt that can be
		/// cancelled.
		/// </summary>
		public ColorConfig()
		{
			OkText = "OK";
			CancelText = BaseStrings.Cancel;
			IsCancellable = true;
		}

		public static string DefaultCancelText { get; set; }
		public static string DefaultOkText { get; set; }

		public string CancelText { get; set; }
		public bool IsCancellable { get; set; }
		public string Message { get; set; }
		public string OkText { get; set; }
		public Action<ColorPromptResult> OnAction { get; set; }
		public string Placeholder { get; set; }
		public string Text { get; set; }
		public string Title { get; set; }

		public MvxColor Color { get; set; }
	}
}
