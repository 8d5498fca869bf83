using System;
using MvvmCross.Plugins.Messenger;
namespace Ralsavik.Core
{
	/// <summary>
	/// When ViewModel is starting, can be useful to navigation code to show or hide menus or select the right navigation menu.
	/// </summary>
	public class ViewModelStartedMsg:BaseMessage
	{
		public Type Type { get; set; }

		/// <summary>
		/// Type is the view model being started; navigation matches it against its menu items.
		/// </summary>
		public ViewModelStartedMsg(Type type):base()
		{
			Type = type;
		}
	}
}
