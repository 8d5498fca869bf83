/*
 * Describes one menu entry: its title, image resource, command and whether it shows as an action,
 * plus an id from a counter shared by all items.
 */
using MvvmCross.Core.ViewModels;

namespace Ralsavik.Core
{
	public class MenuItem
	{

		/// <summary>
		/// Static counter shared by every MenuItem, so the first item created gets id 0, the next
		/// gets 1, and so on across all view models.
		/// </summary>
		static int NextItemId = 0;

		public string Name {
			get;
			private set;
		}

		/// <summary>
		/// Appends .png to the resource name; MsImage then prefixes this with the app-package asset
		/// path.
		/// </summary>
		public string Image {
			get {
				return ResourceName + ".png";
			}
		}

		public string ResourceName {
			get;
			private set;
		}

		public string MsImage {
			get {
				return "ms-appx:///Assets/" + Image;
			}
		}

		public IMvxCommand Command {
			get;
			private set;
		}

        public bool ShowAsAction
        {
            get;
            private set;
        }

		public int ItemId {
			get;
			private set;
		}

        public MenuItem(string name, string image, IMvxCommand command, bool showAsAction)
		{
			Name = name;
			this.ResourceName = image;
			Command = command;
			ItemId = NextItemId++;
			ShowAsAction = showAsAction;
		}

	}
}
