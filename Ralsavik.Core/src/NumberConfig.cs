/*
 * Options for a number prompt that asks for either an int or a float, chosen by IsFloat. Each kind
 * has its own value, step and range.
 */
using System;

namespace Ralsavik.Core
{
	public class NumberConfig
	{

		/// <summary>
		/// Defaults: ints from 0 to 1000 in steps of 1, floats from 0 to 1000 in steps of 1.0, an
		/// "OK" button, the shared localized cancel text and a cancellable prompt.
		/// </summary>
		public NumberConfig()
		{
			MinValue = 0;
			MaxValue = 1000;
			MinFloatValue = 0.0f;
			MaxFloatValue = 1000.0f;
			Step = 1;
			OkText = "OK";
			CancelText = BaseStrings.Cancel;
			IsCancellable = true;
			FloatStep = 1.0f;
		}

		public static string DefaultCancelText { get; set; }
		public static string DefaultOkText { get; set; }

		public string CancelText { get; set; }
		public bool IsCancellable { get; set; }
		public string Message { get; set; }
		public string OkText { get; set; }
		public Action<NumberPromptResult> OnAction { get; set; }
		public string Placeholder { get; set; }
		public string Text { get; set; }
		public string Title { get; set; }

		public int Value { get; set; }

		public int Step { get; set; }
		public int MinValue { get; set; }
		public int MaxValue { get; set; }

		public float FloatValue { get; set; }
		public float FloatStep { get; set; }
		public float MinFloatValue { get; set; }
		public float MaxFloatValue { get; set; }

		public bool IsFloat { get; set; }

	}
}
