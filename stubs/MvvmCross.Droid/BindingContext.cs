// Stand-in for MvvmCross 4 MvvmCross.Binding.Droid: BindingInflate (MvxBind attributes), Android target bindings and converters.
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.UI;
using Fragment = Android.Support.V4.App.Fragment;

namespace MvvmCross.Binding.Droid.BindingContext
{
	public static class MvxBindingContextOwnerExtensions
	{
		public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
		{
			return BindingInflate(owner, resourceId, viewGroup, viewGroup != null);
		}

		// Inflates with every view's MvxBind attribute bound in owner.BindingContext.
		public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
		{
			// This stub takes any context it can find, with Application.Context as the last
			// resort, whereas MvvmCross casts owner.BindingContext to IMvxAndroidBindingContext,
			// which fails for any other context, and inflates through that context's layout
			// inflater.
			var context = owner as Context ?? (owner as Fragment)?.Activity ?? (owner as View)?.Context ?? Application.Context;
			return MvxAndroidBindings.Inflate(context, owner.BindingContext, resourceId, viewGroup, attachToRoot);
		}
	}

	internal static class MvxAndroidBindings
	{
		// Sets LayoutInflater.ViewInflated for this inflation only (nested inflations set their own).
		public static View Inflate(Context context, IMvxBindingContext bindingContext, int resourceId, ViewGroup viewGroup, bool attachToRoot)
		{
			var previous = LayoutInflater.ViewInflated;
			LayoutInflater.ViewInflated = (view, attrs) => Bind(bindingContext, view, attrs?.GetAttributeValue(null, "MvxBind"));
			try
			{
				return LayoutInflater.From(context).Inflate(resourceId, viewGroup, attachToRoot);
			}
			finally
			{
				LayoutInflater.ViewInflated = previous;
			}
		}

		// A clause that cannot be bound is traced and skipped, as MvvmCross does.
		private static void Bind(IMvxBindingContext context, View view, string text)
		{
			if (string.IsNullOrWhiteSpace(text))
			{
				return;
			}
			try
			{
				foreach (var description in MvxBindingEngine.Parse(text))
				{
					try
					{
						MvxBindingEngine.Bind(context, view, description);
					}
					catch (Exception x)
					{
						MvxBindingEngine.TraceError("Binding '" + description.TargetName + " " + description.SourcePath + "' on " + view.GetType().Name + " failed: " + x.Message);
					}
				}
			}
			catch (FormatException x)
			{
				MvxBindingEngine.TraceError("MvxBind '" + text + "': " + x.Message);
			}
		}

		public static int TemplateId(IAttributeSet attrs, string name)
		{
			return attrs == null ? 0 : attrs.GetAttributeResourceValue(null, name, 0);
		}

		// Target bindings for Android views and the converters giving Android values.
		public static void Register()
		{
			MvxTargetBindingRegistry.Register(typeof(TextView), "Text", t =>
			{
				var view = (TextView)t;
				return new MvxDroidTargetBinding(view, v => view.Text = (string)MvxBindingEngine.ConvertValue(v, typeof(string)), raise =>
				{
					EventHandler<Android.Text.AfterTextChangedEventArgs> handler = (s, e) => raise(view.Text);
					view.AfterTextChanged += handler;
					return () => view.AfterTextChanged -= handler;
				});
			});
			MvxTargetBindingRegistry.Register(typeof(CompoundButton), "Checked", t =>
			{
				var view = (CompoundButton)t;
				return new MvxDroidTargetBinding(view, v => view.Checked = (bool)MvxBindingEngine.ConvertValue(v, typeof(bool)), raise =>
				{
					EventHandler<CompoundButton.CheckedChangeEventArgs> handler = (s, e) => raise(e.IsChecked);
					view.CheckedChange += handler;
					return () => view.CheckedChange -= handler;
				});
			});
			MvxTargetBindingRegistry.Register(typeof(RatingBar), "Rating", t =>
			{
				var view = (RatingBar)t;
				return new MvxDroidTargetBinding(view, v => view.Rating = (float)MvxBindingEngine.ConvertValue(v, typeof(float)), raise =>
				{
					EventHandler<RatingBar.RatingBarChangeEventArgs> handler = (s, e) => raise(e.Rating);
					view.RatingBarChange += handler;
					return () => view.RatingBarChange -= handler;
				});
			});
			MvxTargetBindingRegistry.Register(typeof(View), "Visibility", t => new MvxDroidTargetBinding(t, v => ((View)t).Visibility = MvxViewStatesConverter.ToViewStates(v), null));
			MvxValueConverterRegistry.Register("NativeColor", new MvxNativeColorValueConverter());
			MvxValueConverterRegistry.Register("Visibility", new MvxViewStatesConverter(new MvxVisibilityValueConverter()));
			MvxValueConverterRegistry.Register("InvertedVisibility", new MvxViewStatesConverter(new MvxInvertedVisibilityValueConverter()));
		}
	}

	// set applies a source value; subscribe (optional) hooks the view's change event to raise and returns the unhook.
	internal sealed class MvxDroidTargetBinding : MvxTargetBinding
	{
		private readonly Action<object> _set;
		private readonly Action _unsubscribe;

		public MvxDroidTargetBinding(object target, Action<object> set, Func<Action<object>, Action> subscribe) : base(target)
		{
			_set = set;
			_unsubscribe = subscribe?.Invoke(RaiseValueChanged);
		}

		public override void SetValue(object value)
		{
			_set(value);
		}

		public override void Dispose()
		{
			_unsubscribe?.Invoke();
		}
	}

	// MvxColor <-> Android.Graphics.Color.
	public class MvxNativeColorValueConverter : MvxValueConverter<MvxColor, Color>
	{
		protected override Color Convert(MvxColor value, Type targetType, object parameter, CultureInfo culture)
		{
			return value == null ? Color.Transparent : new Color(value.ARGB);
		}

		protected override MvxColor ConvertBack(Color value, Type targetType, object parameter, CultureInfo culture)
		{
			return new MvxColor(value.ToArgb());
		}
	}

	// The portable visibility converter's result as ViewStates.
	public class MvxViewStatesConverter : IMvxValueConverter
	{
		private readonly IMvxValueConverter _inner;

		public MvxViewStatesConverter(IMvxValueConverter inner)
		{
			_inner = inner;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return ToViewStates(_inner.Convert(value, targetType, parameter, culture));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		// ViewStates as is; MvxVisibility mapped; bool true = Visible, false = Gone; otherwise Visible unless null.
		public static ViewStates ToViewStates(object value)
		{
			if (value is ViewStates states)
			{
				return states;
			}
			if (value is MvxVisibility visibility)
			{
				return visibility == MvxVisibility.Visible ? ViewStates.Visible : visibility == MvxVisibility.Hidden ? ViewStates.Invisible : ViewStates.Gone;
			}
			if (value is bool flag)
			{
				return flag ? ViewStates.Visible : ViewStates.Gone;
			}
			return value == null ? ViewStates.Gone : ViewStates.Visible;
		}
	}
}
