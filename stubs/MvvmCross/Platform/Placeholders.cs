// Stand-in for MvvmCross 4 namespaces the project imports: main-thread dispatch, value converters, and empty placeholders.
using System;
using System.Globalization;

namespace MvvmCross.Platform.Core
{
	public interface IMvxMainThreadDispatcher
	{
		bool RequestMainThreadAction(Action action);
	}

	public abstract class MvxMainThreadDispatcher : IMvxMainThreadDispatcher
	{
		public abstract bool RequestMainThreadAction(Action action);

		// Runs the action through the registered IMvxMainThreadDispatcher, or inline when none is registered.
		public static void InvokeOnMainThread(Action action)
		{
			IMvxMainThreadDispatcher dispatcher;
			if (Mvx.TryResolve(out dispatcher))
			{
				dispatcher.RequestMainThreadAction(action);
			}
			else
			{
				action();
			}
		}
	}
}

namespace MvvmCross.Platform.Converters
{
	public interface IMvxValueConverter
	{
		object Convert(object value, Type targetType, object parameter, CultureInfo culture);
		object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
	}

	public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
	{
		protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		object IMvxValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Convert(value == null ? default(TFrom) : (TFrom)value, targetType, parameter, culture);
		}

		object IMvxValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return ConvertBack(value == null ? default(TTo) : (TTo)value, targetType, parameter, culture);
		}
	}
}

namespace MvvmCross.Platform.WeakSubscription
{
	internal static class NamespacePlaceholder
	{
	}
}

namespace MvvmCross.Core.Platform
{
	internal static class NamespacePlaceholder
	{
	}
}
