// Stand-in for MvvmCross 4 MvvmCross.Binding.BindingContext: binding context and owner, CreateBindingSet/CreateBinding fluent descriptions.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace MvvmCross.Binding.BindingContext
{
	public interface IMvxBindingContextOwner
	{
		IMvxBindingContext BindingContext { get; set; }
	}

	public interface IMvxBindingContext
	{
		object DataContext { get; set; }
		void RegisterBinding(IMvxUpdateableBinding binding);
		void ClearAllBindings();
	}

	// Keeps the bindings made through it and points them at each new DataContext.
	public class MvxBindingContext : IMvxBindingContext
	{
		private readonly List<IMvxUpdateableBinding> _bindings = new List<IMvxUpdateableBinding>();
		private object _dataContext;

		public MvxBindingContext(object dataContext = null)
		{
			_dataContext = dataContext;
		}

		public object DataContext
		{
			get { return _dataContext; }
			// Sets the bindings' DataContext but raises no DataContextChanged event, unlike the
			// MvvmCross MvxBindingContext, which notifies listeners when its DataContext changes.
			set
			{
				if (ReferenceEquals(_dataContext, value))
				{
					return;
				}
				_dataContext = value;
				foreach (var binding in _bindings.ToArray())
				{
					binding.DataContext = value;
				}
			}
		}

		// Points the binding at the current DataContext (which pushes the first value) and keeps it.
		public void RegisterBinding(IMvxUpdateableBinding binding)
		{
			// Takes only the binding, unlike the MvvmCross RegisterBinding, which also takes the
			// target object the binding belongs to.
			binding.DataContext = _dataContext;
			_bindings.Add(binding);
		}

		public void ClearAllBindings()
		{
			var bindings = _bindings.ToArray();
			_bindings.Clear();
			foreach (var binding in bindings)
			{
				binding.Dispose();
			}
		}
	}

	public static class MvxBindingContextOwnerExtensions
	{
		public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner) where TOwner : class, IMvxBindingContextOwner
		{
			return new MvxFluentBindingDescriptionSet<TOwner, TSource>(owner);
		}

		// A single binding whose target is the owner itself.
		public static MvxFluentBindingDescription<TOwner, object> CreateBinding<TOwner>(this TOwner owner) where TOwner : class, IMvxBindingContextOwner
		{
			return new MvxFluentBindingDescription<TOwner, object>(owner, owner);
		}
	}

	public class MvxFluentBindingDescriptionSet<TOwner, TSource> where TOwner : class, IMvxBindingContextOwner
	{
		private readonly TOwner _owner;
		private readonly List<Action> _pending = new List<Action>();

		public MvxFluentBindingDescriptionSet(TOwner owner)
		{
			_owner = owner;
		}

		public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target) where TTarget : class
		{
			var description = new MvxFluentBindingDescription<TTarget, TSource>(_owner, target);
			_pending.Add(description.Apply);
			return description;
		}

		public void Apply()
		{
			var pending = _pending.ToArray();
			_pending.Clear();
			foreach (var apply in pending)
			{
				apply();
			}
		}
	}

	public class MvxFluentBindingDescription<TTarget, TSource> where TTarget : class
	{
		private readonly IMvxBindingContextOwner _owner;
		private readonly TTarget _target;
		private readonly MvxBindingDescription _description = new MvxBindingDescription();
		private bool _applied;

		public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
		{
			_owner = owner;
			_target = target;
		}

		public MvxFluentBindingDescription<TTarget, TSource> For(string targetName)
		{
			_description.TargetName = targetName;
			return this;
		}

		public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
		{
			return For(MvxBindingEngine.PathOf(targetProperty));
		}

		public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePath)
		{
			_description.SourcePath = sourcePath;
			return this;
		}

		public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
		{
			return To(MvxBindingEngine.PathOf(sourceProperty));
		}

		public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
		{
			_description.ConverterName = converterName;
			_description.ConverterParameter = converterParameter;
			return this;
		}

		// Creates the binding in the owner's BindingContext; a second call does nothing.
		public void Apply()
		{
			if (_applied)
			{
				return;
			}
			_applied = true;
			var context = _owner.BindingContext;
			if (context == null)
			{
				throw new InvalidOperationException(_owner.GetType().Name + " has no BindingContext");
			}
			MvxBindingEngine.Bind(context, _target, _description);
		}
	}
}
