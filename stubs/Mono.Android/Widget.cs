// Stand-in for Mono.Android's Android.Widget views (text, buttons, images, pickers, layouts, Toast) and Android.Text's text events, in memory.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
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
				if (value == _text)
					return;
				var old = _text;
				_text = value;
				TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, old.Length, value.Length));
				AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new Java.Lang.String(value)));
			}
		}

		public Java.Lang.ICharSequence TextFormatted
		{
			get => new Java.Lang.String(_text);
			set => Text = value?.ToString();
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

	// PerformCompletion picks ListSelection as a tap on that suggestion would.
	public class AutoCompleteTextView : EditText
	{
		public AutoCompleteTextView(Context context) : base(context)
		{
		}

		public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public IListAdapter Adapter { get; set; }

		public int ListSelection { get; set; } = -1;

		public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

		public void PerformCompletion()
		{
			var i = ListSelection;
			if (Adapter == null || i < 0 || i >= Adapter.Count)
				return;
			Text = Adapter.GetItem(i)?.ToString();
			ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, i, Adapter.GetItemId(i)));
		}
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

		protected CompoundButton(Context context) : base(context)
		{
		}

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
		public CheckBox(Context context) : base(context)
		{
		}

		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class Switch : CompoundButton
	{
		public Switch(Context context) : base(context)
		{
		}

		public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	// Holds the last image set: a resource id, a bitmap, a uri or a drawable (setting one clears the others).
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

		public Bitmap ImageBitmap { get; private set; }

		public Android.Net.Uri ImageUri { get; private set; }

		public Drawable Drawable { get; private set; }

		public Color? ColorFilterColor { get; private set; }

		void Set(int id = 0, Bitmap bm = null, Android.Net.Uri uri = null, Drawable d = null) => (ImageResourceId, ImageBitmap, ImageUri, Drawable) = (id, bm, uri, d);

		public void SetImageResource(int resId) => Set(id: resId);

		public void SetImageBitmap(Bitmap bm) => Set(bm: bm);

		public void SetImageURI(Android.Net.Uri uri) => Set(uri: uri);

		public void SetImageDrawable(Drawable drawable) => Set(d: drawable);

		public void SetColorFilter(Color color) => ColorFilterColor = color;

		public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilterColor = color;

		public void ClearColorFilter() => ColorFilterColor = null;

		internal override void InitAttrs(IAttributeSet a)
		{
			base.InitAttrs(a);
			ImageResourceId = Runtime.ResourceIdManager.ResolveReference(a.GetAttributeValue(Ns, "src"));
		}
	}

	public class ProgressBar : View
	{
		int _progress;

		public ProgressBar(Context context) : base(context)
		{
		}

		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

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

	public class SeekBar : ProgressBar
	{
		public SeekBar(Context context) : base(context)
		{
		}

		public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

		internal override void Changed(bool fromUser) => ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, Progress, fromUser));

		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
			{
				(SeekBar, Progress, FromUser) = (seekBar, progress, fromUser);
			}

			public SeekBar SeekBar { get; }

			public int Progress { get; }

			public bool FromUser { get; }
		}
	}

	// Rating in [0, NumStars], rounded to StepSize (Progress follows, Max = NumStars); RatingBarChange fires on a change.
	public class RatingBar : ProgressBar
	{
		float _rating;

		public RatingBar(Context context) : base(context)
		{
		}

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

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context)
		{
		}

		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context)
		{
		}

		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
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

		public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public int MinValue
		{
			get => _min;
			set
			{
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

	public enum ToastLength
	{
		Short = 0,
		Long = 1,
	}

	// Shows nothing; records the last text shown.
	public class Toast : Java.Lang.Object
	{
		Toast(string text)
		{
			Text = text;
		}

		public static string LastText { get; private set; }

		public static int ShownCount { get; private set; }

		public string Text { get; private set; }

		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

		public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId));

		public void SetText(string s) => Text = s;

		public void Show()
		{
			LastText = Text;
			ShownCount++;
		}
	}
}
