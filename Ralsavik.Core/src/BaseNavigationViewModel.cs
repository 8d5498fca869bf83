using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralsavik.Core
{
	/// <summary>
	/// Base navigation view model to handle menu displaying a static (=non changing) list of view models
	/// </summary>
	public abstract class BaseNavigationViewModel : BaseViewModel, IMenuViewModel
	{
		/// <summary>
		/// Left null by this class, so each Items read builds the menu again through InitMenu.
		/// </summary>
		protected List<NavigationItem> _Items;
		
		/// <summary>
		/// Static, so every navigation view model shares the same current selection.
		/// </summary>
		static public Type _CurrentViewModel;

		protected abstract List<NavigationItem> InitMenu();

		public Type CurrentViewModel
	   { 
			get { 
				return _CurrentViewModel;
			} 
		}

		protected BaseNavigationViewModel():base()
		{
			this.Subscribe<ViewModelStartedMsg>(ViewModelStarted);
		}

		//public because we need it in tests
        public List<NavigationItem> Items { 
			get { 
				return _Items ?? InitMenu();
			} 
		}

		private void ViewModelStarted(ViewModelStartedMsg msg)
		{
			//avoid setting current ViewModel when a random presenter or viewmodel is invoked
			if (Items.Any(item => item.ViewModelType == msg.Type))
				_CurrentViewModel = msg.Type;
			
			this.RaisePropertyChanged(() => CurrentViewModel);
		}

		public void Show(Type viewModelType)
		{
			// Showing the already current view model does nothing.
			if (CurrentViewModel == viewModelType)
				return;
			
			_CurrentViewModel = viewModelType;
			ShowViewModel(viewModelType);
		}



    }
}
