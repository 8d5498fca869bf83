// Stand-in for MvvmCross 4 IoC (Mvx, MvxSimpleIoCContainer, CreatableTypes registration extensions).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Platform
{
	public static class Mvx
	{
		internal static MvxSimpleIoCContainer Container
		{
			get { return MvxSimpleIoCContainer.Instance ?? MvxSimpleIoCContainer.Initialize(); }
		}

		public static T Resolve<T>() where T : class
		{
			return (T)Container.Resolve(typeof(T));
		}

		public static bool TryResolve<T>(out T resolved) where T : class
		{
			object instance;
			var found = Container.TryResolve(typeof(T), out instance);
			resolved = (T)instance;
			return found;
		}

		// Every registration here is a singleton or a factory; like the real one it throws when T is not registered.
		public static T GetSingleton<T>() where T : class
		{
			return Resolve<T>();
		}

		public static bool CanResolve<T>() where T : class
		{
			return Container.CanResolve(typeof(T));
		}

		public static void RegisterSingleton<T>(T instance) where T : class
		{
			Container.Register(typeof(T), () => instance);
		}

		public static T IocConstruct<T>() where T : class
		{
			return (T)Container.IocConstruct(typeof(T));
		}

		public static object IocConstruct(Type type)
		{
			return Container.IocConstruct(type);
		}
	}
}

namespace MvvmCross.Platform.IoC
{
	public class MvxSimpleIoCContainer
	{
		private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();

		public static MvxSimpleIoCContainer Instance { get; private set; }

		// Replaces the container with a fresh one holding only the default IMvxViewModelLoader.
		public static MvxSimpleIoCContainer Initialize()
		{
			var container = new MvxSimpleIoCContainer();
			container.Register(typeof(IMvxViewModelLoader), Lazy(() => new MvxViewModelLoader()));
			Instance = container;
			return container;
		}

		// One instance, built on first call; nested resolves inside the constructor are allowed.
		public static Func<object> Lazy(Func<object> create)
		{
			object instance = null;
			var gate = new object();
			return () =>
			{
				lock (gate)
				{
					return instance ?? (instance = create());
				}
			};
		}

		public void Register(Type serviceType, Func<object> resolver)
		{
			lock (_resolvers)
			{
				_resolvers[serviceType] = resolver;
			}
		}

		public bool CanResolve(Type serviceType)
		{
			lock (_resolvers)
			{
				return _resolvers.ContainsKey(serviceType);
			}
		}

		public bool TryResolve(Type serviceType, out object instance)
		{
			Func<object> resolver;
			lock (_resolvers)
			{
				_resolvers.TryGetValue(serviceType, out resolver);
			}
			instance = resolver == null ? null : resolver();
			return resolver != null;
		}

		public object Resolve(Type serviceType)
		{
			object instance;
			if (!TryResolve(serviceType, out instance))
			{
				// A failed resolve throws InvalidOperationException in this stub, whereas the real
				// container throws MvxIoCResolveException, so handlers written for that type do
				// not catch it here.
				throw new InvalidOperationException("Failed to resolve type " + serviceType.FullName);
			}
			return instance;
		}

		// Uses the public constructor with the most parameters that can all be resolved.
		public object IocConstruct(Type type)
		{
			foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
			{
				var parameters = ctor.GetParameters();
				if (parameters.All(p => CanResolve(p.ParameterType)))
				{
					var args = parameters.Select(p => Resolve(p.ParameterType)).ToArray();
					return ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, args, null);
				}
			}
			throw new InvalidOperationException("No public constructor of " + type.FullName + " can be resolved");
		}
	}

	public class ServiceTypeAndImplementationTypePair
	{
		public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
		{
			ServiceTypes = serviceTypes;
			ImplementationType = implementationType;
		}

		public List<Type> ServiceTypes { get; private set; }
		public Type ImplementationType { get; private set; }
	}

	public static class MvxTypeExtensions
	{
		public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
		{
			return types.Where(t => t.Name.EndsWith(endingWith, StringComparison.Ordinal));
		}

		public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
		{
			return types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));
		}

		// One lazy instance per implementation type, shared by all of its interfaces.
		public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
		{
			var container = Mvx.Container;
			foreach (var pair in pairs)
			{
				var type = pair.ImplementationType;
				var resolver = MvxSimpleIoCContainer.Lazy(() => container.IocConstruct(type));
				foreach (var serviceType in pair.ServiceTypes)
				{
					container.Register(serviceType, resolver);
				}
			}
		}
	}
}
