// Stand-in for MvvmCross 4 MvvmCross.Platform.UI: MvxColor (a mutable class with reference equality), MvxColors, MvxVisibility.
namespace MvvmCross.Platform.UI
{
	public class MvxColor
	{
		public MvxColor(int argb)
		{
			ARGB = argb;
		}

		public MvxColor(int r, int g, int b, int a = 255)
		{
			ARGB = (a & 0xFF) << 24 | (r & 0xFF) << 16 | (g & 0xFF) << 8 | (b & 0xFF);
		}

		public int ARGB { get; set; }
	}

	public static class MvxColors
	{
		public static readonly MvxColor Black = new MvxColor(0, 0, 0);
		public static readonly MvxColor Red = new MvxColor(255, 0, 0);
	}

	public enum MvxVisibility
	{
		Visible,
		Collapsed,
		Hidden
	}
}
