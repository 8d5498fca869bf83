// Stand-in for Mono.Android's Android.Widget views (text, buttons, images, pickers, layouts) and Android.Text's text events, in memory.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Res = Android.Content.Res.Resources;

namespace Android.Text
{
	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
		{
			(Text, Start, BeforeCount, AfterCount) = (text, start, before, after);
		}

		public IEnumerable<char> Text { get; }

		public int Start { get; }

		public int BeforeCount { get; }

		public int AfterCount { get; }
	}

	public class AfterTextChangedEventArgs : EventArgs
	{
		public AfterTextChangedEventArgs(Java.Lang.ICharSequence editable)
		{
			Editable = editable;
		}

		public Java.Lang.ICharSequence Editable { get; }
	}
}

namespace Android.Widget
{
	public class TextView : View
	{
		string _text = "";

		public TextView(Context context) : base(context)
		{
		}

		public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
		{
		}

		public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs)
		{
		}

		protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		// Never null; TextChanged then AfterTextChanged fire when the value changes.
		public string Text
		{
			get => _text;
			set
			{
				value ??= "";
				// Setting the same text returns here without events. Android's setText notifies
				// text watchers on every call.
				if (value == _text)
					return;
				var old = _text;
				_text = value;
				TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, old.Length, value.Length));
				AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new Java.Lang.String(value)));
			}
		}

		public string Hint { get; set; }

		public PaintFlags PaintFlags { get; set; }

		public int CurrentTextColor { get; private set; }

		public void SetTextColor(Color color) => CurrentTextColor = color.ToArgb();

		public event EventHandler<TextChangedEventArgs> TextChanged;

		public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

		internal override void InitAttrs(IAttributeSet a)
		{
			base.InitAttrs(a);
			_text = Res.Text(a.GetAttributeValue(Ns, "text")) ?? "";
			Hint = Res.Text(a.GetAttributeValue(Ns, "hint"));
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context)
		{
		}

		public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class AutoCompleteTextView : EditText
	{
		public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public IListAdapter Adapter { get; set; }
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context)
		{
		}

		public Button(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	// A tap toggles Checked (CheckedChange fires on a change) and raises Click.
	public abstract class CompoundButton : Button
	{
		bool _checked;

		protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public bool Checked
		{
			get => _checked;
			set
			{
				if (_checked == value)
					return;
				_checked = value;
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
			}
		}

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public virtual void Toggle() => Checked = !Checked;

		public override bool PerformClick()
		{
			// A disabled button here neither toggles nor raises Click. True comes back even when
			// no Click handler exists. Android's CompoundButton toggles on every call and returns
			// whatever View.performClick returns.
			if (!Enabled)
				return false;
			Toggle();
			base.PerformClick();
			return true;
		}

		internal override void InitAttrs(IAttributeSet a)
		{
			base.InitAttrs(a);
			_checked = a.GetAttributeBooleanValue(Ns, "checked", false);
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked)
			{
				IsChecked = isChecked;
			}

			public bool IsChecked { get; }
		}
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	// Holds the last image resource set.
	public class ImageView : View
	{
		public ImageView(Context context) : base(context)
		{
		}

		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
		{
		}

		public int ImageResourceId { get; private set; }

		public Color? ColorFilterColor { get; private set; }

		public void SetImageResource(int resId) => ImageResourceId = resId;

		public void SetColorFilter(Color color) => ColorFilterColor = color;

		/// <summary>
		/// The mode is ignored and only the color is kept. Android blends with the given PorterDuff
		/// mode.
		/// </summary>
		public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilterColor = color;

		internal override void InitAttrs(IAttributeSet a)
		{
			base.InitAttrs(a);
			ImageResourceId = Runtime.ResourceIdManager.ResolveReference(a.GetAttributeValue(Ns, "src"));
		}
	}

	public class ProgressBar : View
	{
		int _progress;

		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		/// <summary>
		/// Lowering Max leaves a larger Progress as it is. Android's setMax pulls the progress down
		/// to the new maximum.
		/// </summary>
		public int Max { get; set; } = 100;

		public int Progress
		{
			get => _progress;
			set => SetProgress(value, false);
		}

		// The second argument says the user moved it (Android's says "animate").
		public void SetProgress(int progress, bool fromUser)
		{
			progress = Math.Clamp(progress, 0, Math.Max(Max, 0));
			if (progress == _progress)
				return;
			_progress = progress;
			Changed(fromUser);
		}

		internal virtual void Changed(bool fromUser)
		{
		}

		internal override void InitAttrs(IAttributeSet a)
		{
			base.InitAttrs(a);
			Max = a.GetAttributeIntValue(Ns, "max", 100);
			_progress = a.GetAttributeIntValue(Ns, "progress", 0);
		}
	}

	// Rating in [0, NumStars], rounded to StepSize (Progress follows, Max = NumStars); RatingBarChange fires on a change.
	public class RatingBar : ProgressBar
	{
		float _rating;

		public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public int NumStars { get; set; } = 5;

		public float StepSize { get; set; } = 0.5f;

		public float Rating
		{
			get => _rating;
			set => SetRating(value, false);
		}

		// The second argument says the user moved it.
		public void SetRating(float rating, bool fromUser)
		{
			rating = Math.Clamp(StepSize > 0 ? MathF.Round(rating / StepSize) * StepSize : rating, 0, NumStars);
			if (rating == _rating)
				return;
			_rating = rating;
			SetProgress((int)MathF.Round(rating * Max / Math.Max(NumStars, 1)), fromUser);
			RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, rating, fromUser));
		}

		public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

		// A user's SetProgress moves the rating too.
		internal override void Changed(bool fromUser)
		{
			if (fromUser)
				SetRating(Progress * NumStars / (float)Math.Max(Max, 1), true);
		}

		internal override void InitAttrs(IAttributeSet a)
		{
			base.InitAttrs(a);
			NumStars = a.GetAttributeIntValue(Ns, "numStars", 5);
			Max = NumStars;
			StepSize = float.TryParse(a.GetAttributeValue(Ns, "stepSize"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s) ? s : 0.5f;
			_rating = float.TryParse(a.GetAttributeValue(Ns, "rating"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var r) ? r : 0;
		}

		public class RatingBarChangeEventArgs : EventArgs
		{
			public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser)
			{
				(RatingBar, Rating, FromUser) = (ratingBar, rating, fromUser);
			}

			public RatingBar RatingBar { get; }

			public float Rating { get; }

			public bool FromUser { get; }
		}
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context)
		{
		}

		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
		{
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context)
		{
		}

		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
		{
		}
	}

	// Value stays within [MinValue, MaxValue]; ValueChanged fires on a change.
	public class NumberPicker : LinearLayout
	{
		int _value, _min, _max;
		string[] _displayed;

		public NumberPicker(Context context) : base(context)
		{
		}

		public int MinValue
		{
			get => _min;
			set
			{
				// A negative minimum is accepted here. Android's setMinValue throws for it.
				_min = value;
				_max = Math.Max(_max, value);
				Value = _value;
			}
		}

		public int MaxValue
		{
			get => _max;
			set
			{
				_max = value;
				_min = Math.Min(_min, value);
				Value = _value;
			}
		}

		public int Value
		{
			get => _value;
			set
			{
				var v = Math.Clamp(value, _min, _max);
				if (v == _value)
					return;
				var old = _value;
				_value = v;
				// This fires on every programmatic change too. Android's setValue does not call
				// the value-change listener.
				ValueChanged?.Invoke(this, new ValueChangeEventArgs(this, old, v));
			}
		}

		public void SetDisplayedValues(string[] displayedValues) => _displayed = displayedValues;

		public string[] GetDisplayedValues() => _displayed;

		public event EventHandler<ValueChangeEventArgs> ValueChanged;

		public class ValueChangeEventArgs : EventArgs
		{
			public ValueChangeEventArgs(NumberPicker picker, int oldVal, int newVal)
			{
				(Picker, OldVal, NewVal) = (picker, oldVal, newVal);
			}

			public NumberPicker Picker { get; }

			public int OldVal { get; }

			public int NewVal { get; }
		}
	}
}
