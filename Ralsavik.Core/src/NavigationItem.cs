/*
 * Entries of a navigation menu, each tied to a view model type and a group number. Each is owned
 * by an IMenuViewModel whose Items list holds them. Showing an entry asks the owner to show its
 * view model type, and grouping is judged against the item just before it in that list.
 */
using System;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;

namespace Ralsavik.Core
{

	public class NavigationItem
	{
		public string Name {
			get;
			set;
		}

		public string Image {
			get {
				return ResourceName + ".png";
			}
		}

		public string ResourceName {
			get;
			set;
		}

		public int Group {
			get;
			set;
		}

		public string MsImage {
			get {
				return "ms-appx:///Assets/" + Image;
			}
		}

		public Type ViewModelType {
			get;
			private set;
		}

		/// <summary>
		/// A new command is built on each read; executing it passes ViewModelType to the parent's
		/// Show.
		/// </summary>
		public ICommand ShowCommand {
			get {
				return new MvxCommand(() => _parent.Show(ViewModelType));
			}
		}

		private readonly IMenuViewModel _parent;

		public NavigationItem(Type viewModelType, int group, IMenuViewModel parent, string name, string image)
		{
			Name = name;
			ViewModelType = viewModelType;
			_parent = parent;
			this.ResourceName = image;
			Group = group;
		}

		/// <summary>
		/// True for the first item and whenever the previous item has the same Group: groups 0, 0,
		/// 1 give true, true, false.
		/// </summary>
		public bool IsSameGroupAsPrevious {
			get {
				var i = _parent.Items.IndexOf(this);
				if (i == 0)
				{
					return true;
				}
				var previousItem = _parent.Items[i - 1];
				return previousItem.Group == this.Group;
			}
		}

	}

	/// <summary>
	/// Generic form that takes the view model type from TViewModel instead of a Type argument.
	/// </summary>
	public class NavigationItem<TViewModel> : NavigationItem
	{
		public NavigationItem(int group, IMenuViewModel parent, string name, string image)
			: base(typeof(TViewModel), group, parent, name, image)
		{
		}
	}
}
