// Stand-in for MvvmCross 4 target bindings: IMvxTargetBinding, the registry platforms fill, and the property-setter and event-command defaults.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;

namespace MvvmCross.Binding
{
	public class MvxTargetChangedEventArgs : EventArgs
	{
		public MvxTargetChangedEventArgs(object value)
		{
			Value = value;
		}

		public object Value { get; private set; }
	}

	// ValueChanged is raised by two-way capable targets when the user changes them.
	public interface IMvxTargetBinding : IDisposable
	{
		event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
		void SetValue(object value);
	}

	// Base for platform target bindings: override SetValue, call RaiseValueChanged on user changes, override Dispose to unsubscribe.
	public abstract class MvxTargetBinding : IMvxTargetBinding
	{
		protected MvxTargetBinding(object target)
		{
			Target = target;
		}

		public object Target { get; private set; }

		public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

		public abstract void SetValue(object value);

		protected void RaiseValueChanged(object value)
		{
			ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(value));
		}

		public virtual void Dispose()
		{
		}
	}

	public static class MvxTargetBindingRegistry
	{
		private static readonly Dictionary<(Type, string), Func<object, IMvxTargetBinding>> Factories = new Dictionary<(Type, string), Func<object, IMvxTargetBinding>>();

		public static void Register(Type targetType, string targetName, Func<object, IMvxTargetBinding> factory)
		{
			Factories[(targetType, targetName)] = factory;
		}

		// A factory registered for the target's type or a base type; else its public settable property; else its public event (runs an ICommand).
		public static IMvxTargetBinding Create(object target, string targetName)
		{
			if (target == null)
			{
				throw new ArgumentNullException(nameof(target));
			}
			var type = target.GetType();
			for (var t = type; t != null; t = t.BaseType)
			{
				Func<object, IMvxTargetBinding> factory;
				if (Factories.TryGetValue((t, targetName), out factory))
				{
					return factory(target);
				}
			}
			var property = MvxBindingEngine.FindProperty(type, targetName);
			if (property != null && property.GetSetMethod() != null)
			{
				return new MvxPropertyTargetBinding(target, property);
			}
			var handlerEvent = string.IsNullOrEmpty(targetName) ? null : type.GetEvent(targetName, BindingFlags.Public | BindingFlags.Instance);
			var invoke = handlerEvent?.EventHandlerType.GetMethod("Invoke");
			if (invoke != null && invoke.ReturnType == typeof(void) && invoke.GetParameters().Length == 2 && invoke.GetParameters()[0].ParameterType == typeof(object))
			{
				return new MvxEventCommandTargetBinding(target, handlerEvent, invoke.GetParameters()[1].ParameterType);
			}
			throw new InvalidOperationException("No binding target '" + targetName + "' on " + type.FullName);
		}
	}

	// A property with an event named <Property>Changed is two-way: the event sends the new value back.
	internal class MvxPropertyTargetBinding : MvxTargetBinding
	{
		private readonly PropertyInfo _property;
		private readonly EventInfo _changed;
		private readonly EventHandler _handler;

		public MvxPropertyTargetBinding(object target, PropertyInfo property) : base(target)
		{
			_property = property;
			_changed = target.GetType().GetEvent(property.Name + "Changed", BindingFlags.Public | BindingFlags.Instance);
			if (_changed?.EventHandlerType == typeof(EventHandler))
			{
				_handler = (s, e) => RaiseValueChanged(_property.GetValue(Target));
				_changed.AddEventHandler(target, _handler);
			}
		}

		public override void SetValue(object value)
		{
			_property.SetValue(Target, MvxBindingEngine.ConvertValue(value, _property.PropertyType));
		}

		public override void Dispose()
		{
			if (_handler != null)
				_changed.RemoveEventHandler(Target, _handler);
		}
	}

	// The source value is an ICommand, run with Execute(null) when the event fires and CanExecute(null) allows it.
	internal class MvxEventCommandTargetBinding : MvxTargetBinding
	{
		private readonly EventInfo _event;
		private readonly Delegate _handler;
		private ICommand _command;

		public MvxEventCommandTargetBinding(object target, EventInfo targetEvent, Type argsType) : base(target)
		{
			_event = targetEvent;
			var method = typeof(MvxEventCommandTargetBinding).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance).MakeGenericMethod(argsType);
			_handler = Delegate.CreateDelegate(targetEvent.EventHandlerType, this, method);
			_event.AddEventHandler(target, _handler);
		}

		public override void SetValue(object value)
		{
			_command = value as ICommand;
		}

		private void OnEvent<T>(object sender, T args)
		{
			if (_command != null && _command.CanExecute(null))
			{
				_command.Execute(null);
			}
		}

		public override void Dispose()
		{
			_event.RemoveEventHandler(Target, _handler);
		}
	}
}
