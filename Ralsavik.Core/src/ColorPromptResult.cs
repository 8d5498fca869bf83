/*
 * Immutable outcome of a color prompt: whether it was confirmed and the chosen color.
 */
using MvvmCross.Platform.UI;

namespace Ralsavik.Core

{
	public class ColorPromptResult
	{
		public ColorPromptResult(bool ok, MvxColor color)
		{
			this.Ok = ok;
			this.Color = color;
		}

		public bool Ok { get; private set; }

		public MvxColor Color { get; private set; }

	}

}
