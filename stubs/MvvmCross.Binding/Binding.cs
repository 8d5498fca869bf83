// Stand-in for MvvmCross 4 MvvmCross.Binding: the binding engine (MvxBind text parser, source paths observed through INotifyPropertyChanged, bindings).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Binding
{
	// Default: the target's changes are written back when the target binding reports them (two-way capable targets).
	public enum MvxBindingMode
	{
		Default,
		TwoWay,
		OneWay,
		OneTime
	}

	public class MvxBindingDescription
	{
		public string TargetName { get; set; }
		public string SourcePath { get; set; }
		public string ConverterName { get; set; }
		public object ConverterParameter { get; set; }
		public object FallbackValue { get; set; }
		public MvxBindingMode Mode { get; set; }
	}

	public interface IMvxUpdateableBinding : IDisposable
	{
		object DataContext { get; set; }
	}

	public static class MvxBindingEngine
	{
		private static readonly string[] Options = { "Converter", "ConverterParameter", "Mode", "FallbackValue" };

		public static IMvxUpdateableBinding Bind(IMvxBindingContext context, object target, MvxBindingDescription description)
		{
			var binding = new MvxFullBinding(target, description);
			context.RegisterBinding(binding);
			return binding;
		}

		// "Target Source[, Converter=Name][, ConverterParameter=v][, Mode=TwoWay|OneWay|OneTime][, FallbackValue=v]; ..."
		public static IList<MvxBindingDescription> Parse(string bindingText)
		{
			var result = new List<MvxBindingDescription>();
			foreach (var clause in Split(bindingText ?? string.Empty, ';'))
			{
				var text = clause.Trim();
				if (text.Length == 0)
				{
					continue;
				}
				var end = 0;
				while (end < text.Length && !char.IsWhiteSpace(text[end]) && text[end] != ',')
				{
					end++;
				}
				var description = new MvxBindingDescription { TargetName = text.Substring(0, end), SourcePath = string.Empty };
				var items = Split(text.Substring(end), ',');
				for (var i = 0; i < items.Count; i++)
				{
					var item = items[i].Trim();
					var equals = item.IndexOf('=');
					var key = equals > 0 ? item.Substring(0, equals).Trim() : null;
					if (key == null || Array.IndexOf(Options, key) < 0)
					{
						if (i > 0)
						{
							throw new FormatException("Bad binding option '" + item + "' in '" + text + "'");
						}
						description.SourcePath = item;
						continue;
					}
					var value = ParseValue(item.Substring(equals + 1).Trim());
					switch (key)
					{
						case "Converter":
							description.ConverterName = Convert.ToString(value, CultureInfo.InvariantCulture);
							break;
						case "ConverterParameter":
							description.ConverterParameter = value;
							break;
						case "Mode":
							// Enum.Parse throws for OneWayToSource, which MvvmCross accepts,
							// because this stub's MvxBindingMode has no such member.
							description.Mode = (MvxBindingMode)Enum.Parse(typeof(MvxBindingMode), Convert.ToString(value, CultureInfo.InvariantCulture), true);
							break;
						default:
							description.FallbackValue = value;
							break;
					}
				}
				result.Add(description);
			}
			return result;
		}

		// Converts for a property of the given type: null gives the type's default, strings parse enums, others go through Convert.ChangeType.
		public static object ConvertValue(object value, Type type)
		{
			if (value == null)
			{
				return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
			}
			if (type.IsInstanceOfType(value))
			{
				return value;
			}
			var plain = Nullable.GetUnderlyingType(type) ?? type;
			if (plain == typeof(string))
			{
				return Convert.ToString(value, CultureInfo.CurrentCulture);
			}
			if (plain.IsEnum)
			{
				return value is string text ? Enum.Parse(plain, text, true) : Enum.ToObject(plain, value);
			}
			return Convert.ChangeType(value, plain, CultureInfo.CurrentCulture);
		}

		// A failed binding update is traced (through the registered IMvxTrace), never thrown into the app.
		public static void TraceError(string message)
		{
			IMvxTrace trace;
			if (Mvx.TryResolve(out trace))
			{
				trace.Trace(MvxTraceLevel.Error, "MvxBind", message);
			}
			System.Diagnostics.Debug.WriteLine("MvxBind: " + message);
		}

		// Top-level split that ignores separators inside brackets, parentheses and quotes.
		private static List<string> Split(string text, char separator)
		{
			var parts = new List<string>();
			var current = new StringBuilder();
			var depth = 0;
			var quote = '\0';
			foreach (var c in text)
			{
				if (quote != '\0')
				{
					quote = c == quote ? '\0' : quote;
				}
				else if (c == '\'' || c == '"')
				{
					quote = c;
				}
				else if (c == '[' || c == '(')
				{
					depth++;
				}
				else if (c == ']' || c == ')')
				{
					depth--;
				}
				else if (c == separator && depth == 0)
				{
					parts.Add(current.ToString());
					current.Clear();
					continue;
				}
				current.Append(c);
			}
			parts.Add(current.ToString());
			return parts;
		}

		private static object ParseValue(string text)
		{
			if (text.Length >= 2 && (text[0] == '\'' || text[0] == '"') && text[text.Length - 1] == text[0])
			{
				return text.Substring(1, text.Length - 2);
			}
			bool flag;
			long integer;
			double real;
			if (bool.TryParse(text, out flag))
			{
				return flag;
			}
			if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer))
			{
				return integer;
			}
			if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
			{
				return real;
			}
			return text == "null" ? null : text;
		}

		// b => b.Model, vm => vm.Exercise.Name, vm => vm.Items[0], vm => vm ("" = the DataContext itself).
		internal static string PathOf(LambdaExpression lambda)
		{
			var path = string.Empty;
			var e = lambda.Body;
			while (!(e is ParameterExpression))
			{
				if (e is UnaryExpression unary && (e.NodeType == ExpressionType.Convert || e.NodeType == ExpressionType.ConvertChecked))
				{
					e = unary.Operand;
				}
				else if (e is MemberExpression member && member.Expression != null)
				{
					path = "." + member.Member.Name + path;
					e = member.Expression;
				}
				else if (e is MethodCallExpression call && call.Method.Name == "get_Item" && call.Arguments.Count == 1 && call.Object != null)
				{
					path = "[" + Expression.Lambda(call.Arguments[0]).Compile().DynamicInvoke() + "]" + path;
					e = call.Object;
				}
				else if (e is BinaryExpression index && e.NodeType == ExpressionType.ArrayIndex)
				{
					path = "[" + Expression.Lambda(index.Right).Compile().DynamicInvoke() + "]" + path;
					e = index.Left;
				}
				else
				{
					throw new ArgumentException("Unsupported binding expression " + lambda);
				}
			}
			return path.TrimStart('.');
		}

		// The most derived public instance property of that name (so 'new' re-declarations are no ambiguity).
		internal static PropertyInfo FindProperty(Type type, string name)
		{
			for (var t = type; t != null; t = t.BaseType)
			{
				foreach (var property in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (property.Name == name && property.GetIndexParameters().Length == 0)
					{
						return property;
					}
				}
			}
			return null;
		}
	}

	// One step of a source path: a property (Key null) or an indexer [Key].
	internal class MvxPathToken
	{
		public string Name;
		public string Key;

		public static List<MvxPathToken> Parse(string path)
		{
			var tokens = new List<MvxPathToken>();
			var name = new StringBuilder();
			path = path ?? string.Empty;
			for (var i = 0; i < path.Length; i++)
			{
				var c = path[i];
				if (c == '.' || c == '[')
				{
					Flush(tokens, name);
				}
				if (c == '[')
				{
					var close = path.IndexOf(']', i);
					if (close < 0)
					{
						throw new FormatException("Missing ] in binding path " + path);
					}
					tokens.Add(new MvxPathToken { Key = path.Substring(i + 1, close - i - 1).Trim().Trim('\'', '"') });
					i = close;
				}
				else if (c != '.')
				{
					name.Append(c);
				}
			}
			Flush(tokens, name);
			return tokens;
		}

		private static void Flush(List<MvxPathToken> tokens, StringBuilder name)
		{
			var text = name.ToString().Trim();
			name.Clear();
			if (text.Length > 0)
			{
				tokens.Add(new MvxPathToken { Name = text });
			}
		}

		public bool Matches(string propertyName)
		{
			return string.IsNullOrEmpty(propertyName) || (Key == null ? propertyName == Name : propertyName == "Item[]" || propertyName == "Item");
		}

		public bool TryGet(object owner, out object value)
		{
			value = null;
			if (owner == null)
			{
				return false;
			}
			if (Key == null)
			{
				var property = MvxBindingEngine.FindProperty(owner.GetType(), Name);
				if (property == null || property.GetGetMethod() == null)
				{
					return false;
				}
				value = property.GetValue(owner);
				return true;
			}
			object key;
			var indexer = FindIndexer(owner, out key);
			try
			{
				if (indexer != null)
				{
					value = indexer.GetValue(owner, new[] { key });
					return true;
				}
			}
			catch (TargetInvocationException)
			{
				return false;
			}
			var list = owner as IList;
			if (list == null || !(key is int) || (int)key < 0 || (int)key >= list.Count)
			{
				return false;
			}
			value = list[(int)key];
			return true;
		}

		public void Set(object owner, object value)
		{
			object key;
			if (Key == null)
			{
				var property = MvxBindingEngine.FindProperty(owner.GetType(), Name);
				if (property != null && property.GetSetMethod() != null)
				{
					property.SetValue(owner, MvxBindingEngine.ConvertValue(value, property.PropertyType));
				}
			}
			else
			{
				var indexer = FindIndexer(owner, out key);
				if (indexer != null && indexer.GetSetMethod() != null)
				{
					indexer.SetValue(owner, MvxBindingEngine.ConvertValue(value, indexer.PropertyType), new[] { key });
				}
				else if (owner is IList list && key is int)
				{
					list[(int)key] = value;
				}
			}
		}

		// An int indexer when the key is a number and one exists, else a string indexer; key is converted to match.
		private PropertyInfo FindIndexer(object owner, out object key)
		{
			int number;
			var isNumber = int.TryParse(Key, NumberStyles.Integer, CultureInfo.InvariantCulture, out number);
			key = isNumber ? (object)number : Key;
			PropertyInfo byString = null;
			foreach (var property in owner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				var parameters = property.GetIndexParameters();
				if (parameters.Length == 1 && parameters[0].ParameterType == typeof(int) && isNumber)
				{
					return property;
				}
				if (parameters.Length == 1 && parameters[0].ParameterType == typeof(string))
				{
					byString = property;
				}
			}
			key = byString != null ? Key : key;
			return byString;
		}
	}

	// A source path on the DataContext bound to one target binding through an optional converter; updates run on the caller's thread.
	internal class MvxFullBinding : IMvxUpdateableBinding
	{
		private readonly MvxBindingDescription _description;
		private readonly List<MvxPathToken> _path;
		private readonly IMvxValueConverter _converter;
		private readonly IMvxTargetBinding _target;
		private readonly List<Action> _unsubscribe = new List<Action>();
		private object _dataContext;
		private bool _updatingTarget;
		private bool _updatingSource;
		private bool _disposed;

		public MvxFullBinding(object target, MvxBindingDescription description)
		{
			_description = description;
			_path = MvxPathToken.Parse(description.SourcePath);
			if (!string.IsNullOrEmpty(description.ConverterName))
			{
				_converter = MvxValueConverterRegistry.Find(description.ConverterName);
				if (_converter == null)
				{
					throw new KeyNotFoundException("No value converter named " + description.ConverterName);
				}
			}
			_target = MvxTargetBindingRegistry.Create(target, description.TargetName);
			if (description.Mode == MvxBindingMode.Default || description.Mode == MvxBindingMode.TwoWay)
			{
				_target.ValueChanged += OnTargetValueChanged;
			}
		}

		public object DataContext
		{
			get { return _dataContext; }
			set
			{
				_dataContext = value;
				Refresh();
			}
		}

		// Re-walks the path (re-subscribing every object on it) and pushes the value, or the fallback when the path is broken.
		private void Refresh()
		{
			Unsubscribe();
			if (_disposed)
			{
				return;
			}
			var current = _dataContext;
			var available = true;
			foreach (var token in _path)
			{
				var notifier = current as INotifyPropertyChanged;
				if (notifier != null && _description.Mode != MvxBindingMode.OneTime)
				{
					PropertyChangedEventHandler handler = (sender, e) =>
					{
						if (token.Matches(e.PropertyName))
						{
							Refresh();
						}
					};
					notifier.PropertyChanged += handler;
					_unsubscribe.Add(() => notifier.PropertyChanged -= handler);
				}
				if (!token.TryGet(current, out current))
				{
					available = false;
					break;
				}
			}
			if (_updatingSource)
			{
				return;
			}
			_updatingTarget = true;
			try
			{
				var value = !available && _description.FallbackValue != null ? _description.FallbackValue
					: _converter == null ? current
					: _converter.Convert(current, typeof(object), _description.ConverterParameter, CultureInfo.CurrentUICulture);
				_target.SetValue(value);
			}
			catch (Exception x)
			{
				MvxBindingEngine.TraceError("Binding '" + _description.TargetName + " " + _description.SourcePath + "' failed to update its target: " + (x is TargetInvocationException t ? t.InnerException : x).Message);
			}
			finally
			{
				_updatingTarget = false;
			}
		}

		// Two-way: writes the target's new value to the last property of the path.
		private void OnTargetValueChanged(object sender, MvxTargetChangedEventArgs e)
		{
			if (_updatingTarget || _disposed || _path.Count == 0)
			{
				return;
			}
			var owner = _dataContext;
			for (var i = 0; i < _path.Count - 1; i++)
			{
				if (!_path[i].TryGet(owner, out owner))
				{
					return;
				}
			}
			if (owner == null)
			{
				return;
			}
			var value = _converter == null ? e.Value : _converter.ConvertBack(e.Value, typeof(object), _description.ConverterParameter, CultureInfo.CurrentUICulture);
			_updatingSource = true;
			try
			{
				_path[_path.Count - 1].Set(owner, value);
			}
			finally
			{
				_updatingSource = false;
			}
		}

		private void Unsubscribe()
		{
			foreach (var unsubscribe in _unsubscribe)
			{
				unsubscribe();
			}
			_unsubscribe.Clear();
		}

		public void Dispose()
		{
			if (_disposed)
			{
				return;
			}
			_disposed = true;
			Unsubscribe();
			_target.ValueChanged -= OnTargetValueChanged;
			_target.Dispose();
		}
	}
}
