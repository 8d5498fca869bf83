// Stand-in for MvvmCross 4 view models: MvxNotifyPropertyChanged, MvxViewModel, bundles, requests and presentation hints.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace MvvmCross.Core.ViewModels
{
	// PropertyChanged goes through the registered IMvxMainThreadDispatcher when there is one, else it is raised inline.
	public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public void RaisePropertyChanged<T>(Expression<Func<T>> property)
		{
			RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
		}

		public void RaisePropertyChanged(string whichProperty)
		{
			var args = new PropertyChangedEventArgs(whichProperty);
			// Events always go through the dispatcher here; the real MvxNotifyPropertyChanged can
			// be switched to raise inline with ShouldAlwaysRaiseInpcOnUserInterfaceThread(false),
			// which this stub lacks.
			MvxMainThreadDispatcher.InvokeOnMainThread(() => PropertyChanged?.Invoke(this, args));
		}

		public virtual void RaiseAllPropertiesChanged()
		{
			RaisePropertyChanged(string.Empty);
		}

		protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(storage, value))
			{
				return false;
			}
			storage = value;
			RaisePropertyChanged(propertyName);
			return true;
		}
	}

	public interface IMvxViewModel
	{
		void Start();
		void SaveState(IMvxBundle state);
		void ReloadState(IMvxBundle state);
	}

	// Public Init methods are called by convention from MvxViewModelLoader; navigation goes to the registered IMvxViewDispatcher.
	public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
	{
		public virtual void Start()
		{
		}

		public void SaveState(IMvxBundle state)
		{
			SaveStateToBundle(state);
		}

		public void ReloadState(IMvxBundle state)
		{
			ReloadFromBundle(state);
		}

		protected virtual void SaveStateToBundle(IMvxBundle bundle)
		{
		}

		protected virtual void ReloadFromBundle(IMvxBundle state)
		{
		}

		protected bool ShowViewModel<TViewModel>() where TViewModel : IMvxViewModel
		{
			return ShowViewModel(typeof(TViewModel));
		}

		protected bool ShowViewModel<TViewModel>(object parameterValuesObject, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel
		{
			return ShowViewModel(typeof(TViewModel), parameterValuesObject, presentationBundle);
		}

		protected bool ShowViewModel(Type viewModelType, object parameterValuesObject = null, IMvxBundle presentationBundle = null)
		{
			var request = new MvxViewModelRequest(viewModelType, ToDictionary(parameterValuesObject), presentationBundle == null ? null : presentationBundle.Data);
			IMvxViewDispatcher dispatcher;
			return Mvx.TryResolve(out dispatcher) && dispatcher.ShowViewModel(request);
		}

		protected bool Close(IMvxViewModel viewModel)
		{
			return ChangePresentation(new MvxClosePresentationHint(viewModel));
		}

		protected bool ChangePresentation(MvxPresentationHint hint)
		{
			IMvxViewDispatcher dispatcher;
			return Mvx.TryResolve(out dispatcher) && dispatcher.ChangePresentation(hint);
		}

		// A bundle or string dictionary is copied; any other object gives its public properties as invariant strings.
		private static IDictionary<string, string> ToDictionary(object values)
		{
			var result = new Dictionary<string, string>();
			if (values == null)
			{
				return result;
			}
			var bundle = values as IMvxBundle;
			var strings = bundle != null ? bundle.Data : values as IDictionary<string, string>;
			if (strings != null)
			{
				return new Dictionary<string, string>(strings);
			}
			foreach (var property in values.GetType().GetProperties())
			{
				result[property.Name] = Convert.ToString(property.GetValue(values), CultureInfo.InvariantCulture);
			}
			return result;
		}
	}

	public interface IMvxBundle
	{
		IDictionary<string, string> Data { get; }
	}

	public class MvxBundle : IMvxBundle
	{
		public MvxBundle(IDictionary<string, string> data = null)
		{
			Data = data ?? new Dictionary<string, string>();
		}

		public IDictionary<string, string> Data { get; private set; }
	}

	public class MvxViewModelRequest
	{
		public MvxViewModelRequest(Type viewModelType = null, IDictionary<string, string> parameterValues = null, IDictionary<string, string> presentationValues = null)
		{
			ViewModelType = viewModelType;
			ParameterValues = parameterValues ?? new Dictionary<string, string>();
			PresentationValues = presentationValues ?? new Dictionary<string, string>();
		}

		public Type ViewModelType { get; set; }
		public IDictionary<string, string> ParameterValues { get; set; }
		public IDictionary<string, string> PresentationValues { get; set; }
	}

	public class MvxViewModelRequest<TViewModel> : MvxViewModelRequest where TViewModel : IMvxViewModel
	{
		public MvxViewModelRequest() : base(typeof(TViewModel))
		{
		}
	}

	public abstract class MvxPresentationHint
	{
		protected MvxPresentationHint()
		{
		}
	}

	public class MvxClosePresentationHint : MvxPresentationHint
	{
		public MvxClosePresentationHint(IMvxViewModel viewModelToClose)
		{
			ViewModelToClose = viewModelToClose;
		}

		public IMvxViewModel ViewModelToClose { get; private set; }
	}
}
