// Stand-in for MvvmCross 4 Android platform: MvxAndroidSetup, its singleton, the top activity, UI-thread dispatch, request bundles.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using MvvmCross.Binding;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Shared.Presenter;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Platform.Droid.Platform
{
	public interface IMvxAndroidCurrentTopActivity
	{
		Activity Activity { get; }
	}

	// The launcher's top activity (Application.CurrentActivity).
	public class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
	{
		public Activity Activity
		{
			get { return Application.CurrentActivity; }
		}
	}

	// Inline on the UI thread or when Application.SynchronizationContext is null; else posted to it.
	public class MvxAndroidMainThreadDispatcher : MvxMainThreadDispatcher
	{
		public override bool RequestMainThreadAction(Action action)
		{
			var ui = Application.SynchronizationContext;
			if (ui == null || SynchronizationContext.Current == ui)
			{
				action();
			}
			else
			{
				ui.Post(_ => action(), null);
			}
			return true;
		}
	}
}

namespace MvvmCross.Droid.Platform
{
	// Initialize runs the MvvmCross 4 start-up steps in order (see Initialize).
	public abstract class MvxAndroidSetup
	{
		protected MvxAndroidSetup(Context applicationContext)
		{
			ApplicationContext = applicationContext;
		}

		public Context ApplicationContext { get; private set; }

		public void Initialize()
		{
			MvxSimpleIoCContainer.Initialize();
			Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
			Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(new MvxAndroidMainThreadDispatcher());
			InitializeFirstChance();
			// CreateDebugTrace returns null in this stub, so Initialize registers no IMvxTrace,
			// whereas the real MvxAndroidSetup returns an MvxDebugTrace by default.
			var trace = CreateDebugTrace();
			if (trace != null)
			{
				Mvx.RegisterSingleton(trace);
			}
			var pluginManager = new MvxPluginManager();
			Mvx.RegisterSingleton<IMvxPluginManager>(pluginManager);
			foreach (var bootstrap in GetType().Assembly.GetTypes().Where(t => !t.IsAbstract && MvxViewTypes.GenericArgument(t, typeof(MvxPluginBootstrapAction<>)) != null))
			{
				bootstrap.GetMethod("Run", Type.EmptyTypes).Invoke(Activator.CreateInstance(bootstrap), BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			var app = CreateApp();
			Mvx.RegisterSingleton(app);
			app.LoadPlugins(pluginManager);
			app.Initialize();
			var presenter = CreateViewPresenter();
			Mvx.RegisterSingleton(presenter);
			Mvx.RegisterSingleton<IMvxViewDispatcher>(new MvxAndroidViewDispatcher(presenter));
			foreach (var assembly in new[] { GetType().Assembly, app.GetType().Assembly }.Distinct())
			{
				MvxValueConverterRegistry.RegisterAll(assembly);
			}
			MvxAndroidBindings.Register();
			InitializeLastChance();
		}

		protected abstract IMvxApplication CreateApp();

		protected virtual void InitializeFirstChance()
		{
		}

		protected virtual void InitializeLastChance()
		{
		}

		protected virtual IMvxTrace CreateDebugTrace()
		{
			return null;
		}

		protected virtual IMvxViewPresenter CreateViewPresenter()
		{
			// The default presenter here is MvxFragmentsPresenter, whereas the real
			// MvxAndroidSetup creates an MvxAndroidViewPresenter, so a Setup that keeps the
			// default presents views differently in this stub.
			return new MvxFragmentsPresenter();
		}
	}

	// Creates the app's Setup (the class named Setup deriving MvxAndroidSetup, preferably in the context's assembly) once, with Application.Context.
	public static class MvxAndroidSetupSingleton
	{
		private static readonly object Lock = new object();

		public static MvxAndroidSetup Setup { get; private set; }

		public static void EnsureInitialized(Context context)
		{
			lock (Lock)
			{
				if (Setup != null)
				{
					return;
				}
				var type = MvxViewTypes.All().Where(t => t.Name == "Setup" && typeof(MvxAndroidSetup).IsAssignableFrom(t))
					.OrderBy(t => context != null && t.Assembly == context.GetType().Assembly ? 0 : 1).FirstOrDefault()
					?? throw new InvalidOperationException("No class named Setup deriving MvxAndroidSetup is loaded");
				// This stub always builds the Setup with Application.Context, and the passed
				// context only decides which assembly's Setup wins; the real singleton constructs
				// the Setup from the context it is handed.
				var setup = (MvxAndroidSetup)Activator.CreateInstance(type, Application.Context);
				setup.Initialize();
				Setup = setup;
			}
		}

		// Forgets the setup, so the next EnsureInitialized boots again (with a fresh IoC container).
		public static void Reset()
		{
			lock (Lock)
			{
				Setup = null;
			}
		}
	}

	// Presenter calls go to the UI thread.
	public class MvxAndroidViewDispatcher : IMvxViewDispatcher
	{
		private readonly IMvxViewPresenter _presenter;

		public MvxAndroidViewDispatcher(IMvxViewPresenter presenter)
		{
			_presenter = presenter;
		}

		public bool ShowViewModel(MvxViewModelRequest request)
		{
			MvxMainThreadDispatcher.InvokeOnMainThread(() => _presenter.Show(request));
			return true;
		}

		public bool ChangePresentation(MvxPresentationHint hint)
		{
			MvxMainThreadDispatcher.InvokeOnMainThread(() => _presenter.ChangePresentation(hint));
			return true;
		}
	}

	// Requests and view-model state as Android bundles (string values), for intents, fragment arguments and saved state.
	internal static class MvxDroidBundles
	{
		public const string RequestKey = "MvxLaunchData";
		public const string StateKey = "__mvxViewModelState";

		public static Bundle ToBundle(MvxViewModelRequest request)
		{
			var bundle = new Bundle();
			bundle.PutString("type", request.ViewModelType.AssemblyQualifiedName);
			bundle.PutBundle("parameters", ToBundle(request.ParameterValues));
			bundle.PutBundle("presentation", ToBundle(request.PresentationValues));
			return bundle;
		}

		public static MvxViewModelRequest ToRequest(Bundle bundle)
		{
			var type = bundle?.GetString("type");
			return type == null ? null : new MvxViewModelRequest(Type.GetType(type, true), ToDictionary(bundle.GetBundle("parameters")), ToDictionary(bundle.GetBundle("presentation")));
		}

		public static Bundle ToBundle(IDictionary<string, string> values)
		{
			var bundle = new Bundle();
			foreach (var pair in values ?? new Dictionary<string, string>())
			{
				bundle.PutString(pair.Key, pair.Value);
			}
			return bundle;
		}

		public static IDictionary<string, string> ToDictionary(Bundle bundle)
		{
			return bundle?.KeySet().ToDictionary(k => k, k => bundle.GetString(k));
		}

		public static Bundle SaveState(IMvxViewModel viewModel)
		{
			var state = new MvxBundle();
			viewModel.SaveState(state);
			return ToBundle(state.Data);
		}

		public static IMvxViewModel Load(MvxViewModelRequest request, Bundle savedState)
		{
			var state = savedState?.GetBundle(StateKey);
			return Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, state == null ? null : new MvxBundle(ToDictionary(state)));
		}
	}

	// The view classes of the loaded assemblies that use this layer.
	internal static class MvxViewTypes
	{
		private static Type[] _types;
		private static int _count;

		public static Type[] All()
		{
			lock (typeof(MvxViewTypes))
			{
				var assemblies = AppDomain.CurrentDomain.GetAssemblies();
				if (_types == null || assemblies.Length != _count)
				{
					_count = assemblies.Length;
					_types = assemblies.Where(a => a == typeof(MvxViewTypes).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "MvvmCross.Droid"))
						.SelectMany(TypesOf).Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters).ToArray();
				}
				return _types;
			}
		}

		public static IEnumerable<Type> TypesOf(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException x)
			{
				return x.Types.Where(t => t != null);
			}
		}

		// The type argument of the generic base genericDefinition<T> of type, or null.
		public static Type GenericArgument(Type type, Type genericDefinition)
		{
			for (var t = type; t != null; t = t.BaseType)
			{
				if (t.IsGenericType && t.GetGenericTypeDefinition() == genericDefinition)
				{
					return t.GetGenericArguments()[0];
				}
			}
			return null;
		}
	}
}

namespace MvvmCross.Droid.Views
{
	internal static class NamespacePlaceholder
	{
	}
}
