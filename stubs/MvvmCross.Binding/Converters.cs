// Stand-in for MvvmCross 4 value converter registry and the Visibility plugin's Visibility/InvertedVisibility converters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.UI;

namespace MvvmCross.Binding
{
	/// <summary>
	/// This stub keeps converters in a static dictionary, whereas MvvmCross keeps them in an
	/// IMvxValueConverterRegistry instance resolved through its IoC container.
	/// </summary>
	public static class MvxValueConverterRegistry
	{
		private static readonly Dictionary<string, IMvxValueConverter> Converters = new Dictionary<string, IMvxValueConverter>
		{
			{ "Visibility", new MvxVisibilityValueConverter() },
			{ "InvertedVisibility", new MvxInvertedVisibilityValueConverter() }
		};

		public static void Register(string name, IMvxValueConverter converter)
		{
			Converters[name] = converter;
		}

		// Every public non-abstract converter with a parameterless constructor, named without a leading "Mvx" and a trailing "ValueConverter" or "Converter".
		public static void RegisterAll(Assembly assembly)
		{
			foreach (var type in assembly.GetExportedTypes())
			{
				if (type.IsAbstract || type.IsGenericTypeDefinition || !typeof(IMvxValueConverter).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
				{
					continue;
				}
				var name = type.Name.StartsWith("Mvx", StringComparison.Ordinal) ? type.Name.Substring(3) : type.Name;
				name = name.EndsWith("ValueConverter", StringComparison.Ordinal) ? name.Substring(0, name.Length - 14)
					: name.EndsWith("Converter", StringComparison.Ordinal) ? name.Substring(0, name.Length - 9) : name;
				Register(name, (IMvxValueConverter)Activator.CreateInstance(type));
			}
		}

		public static IMvxValueConverter Find(string name)
		{
			IMvxValueConverter converter;
			return Converters.TryGetValue(name, out converter) ? converter : null;
		}
	}

	// true, non-null, non-empty text or a non-zero number -> Visible; else Collapsed.
	public class MvxVisibilityValueConverter : MvxValueConverter<object, MvxVisibility>
	{
		protected override MvxVisibility Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return IsTrue(value) ? MvxVisibility.Visible : MvxVisibility.Collapsed;
		}

		internal static bool IsTrue(object value)
		{
			if (value is bool flag)
			{
				return flag;
			}
			if (value is string text)
			{
				return text.Length > 0;
			}
			if (value is IConvertible number && !(value is Enum) && !(value is char) && !(value is DateTime))
			{
				return System.Convert.ToDouble(number, CultureInfo.InvariantCulture) != 0;
			}
			return value != null;
		}
	}

	public class MvxInvertedVisibilityValueConverter : MvxValueConverter<object, MvxVisibility>
	{
		protected override MvxVisibility Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return MvxVisibilityValueConverter.IsTrue(value) ? MvxVisibility.Collapsed : MvxVisibility.Visible;
		}
	}
}
