namespace Ralsavik.Droid
{
	/// <summary>
	/// The library's resource ids: the names this library uses, with the phone app's values
	/// (RBT.Droid.Resource), since both share one resource folder.
	/// </summary>
	public partial class Resource
	{
		public partial class Color
		{
			public const int colorPrimary = 2131558401;
		}

		public partial class Drawable
		{
			public const int key_down = 2130837512;
			public const int key_up = 2130837513;
		}

		public partial class Id
		{
			public const int Image = 2131755190;
			public const int SubTitle = 2131755192;
			public const int textview = 2131755134;
			public const int Title = 2131755191;
			public const int valueview = 2131755136;
		}

		public partial class Layout
		{
			public const int color_setting = 2130903076;
			public const int main_menu_item = 2130903116;
			public const int text_setting = 2130903146;
		}
	}
}
