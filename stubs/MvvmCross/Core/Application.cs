// Stand-in for MvvmCross 4 MvxApplication, app start and the view-model loader (Init-by-convention lifecycle).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Core.ViewModels
{
	public interface IMvxApplication
	{
		void LoadPlugins(IMvxPluginManager pluginManager);
		void Initialize();
	}

	public abstract class MvxApplication : IMvxApplication
	{
		public virtual void LoadPlugins(IMvxPluginManager pluginManager)
		{
		}

		public virtual void Initialize()
		{
		}

		// Non-abstract public classes with a public constructor in the assembly of the running application type.
		protected IEnumerable<Type> CreatableTypes()
		{
			return GetType().Assembly.GetTypes().Where(t => t.IsClass && t.IsVisible && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructors().Length > 0);
		}

		// Nothing to register: the launcher activity shows its view model itself.
		protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
		{
		}
	}

	public interface IMvxViewModelLoader
	{
		IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState);
	}

	// Builds the view model through IoC, calls every public Init with parameters taken by name, then ReloadState and Start.
	public class MvxViewModelLoader : IMvxViewModelLoader
	{
		public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState)
		{
			var viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
			foreach (var init in request.ViewModelType.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == "Init"))
			{
				var args = init.GetParameters().Select(p => Argument(p, request.ParameterValues)).ToArray();
				init.Invoke(viewModel, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			if (savedState != null)
			{
				viewModel.ReloadState(savedState);
			}
			viewModel.Start();
			return viewModel;
		}

		private static object Argument(ParameterInfo parameter, IDictionary<string, string> values)
		{
			string text;
			if (values == null || !values.TryGetValue(parameter.Name, out text) || text == null)
			{
				if (parameter.HasDefaultValue)
				{
					return parameter.DefaultValue;
				}
				return parameter.ParameterType.IsValueType ? Activator.CreateInstance(parameter.ParameterType) : null;
			}
			var type = Nullable.GetUnderlyingType(parameter.ParameterType) ?? parameter.ParameterType;
			if (type.IsEnum)
			{
				return Enum.Parse(type, text, true);
			}
			if (type == typeof(Guid))
			{
				return Guid.Parse(text);
			}
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
