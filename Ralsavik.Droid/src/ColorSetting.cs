/*
 * A layout-usable view that shows a text label beside a swatch painted from an MvvmCross colour.
 * Both constructors inflate the same child layout. The Color setter stores the value and repaints
 * the swatch in one step, so the two never disagree.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.Platform;
using MvvmCross.Platform.UI;

namespace Ralsavik.Droid
{
	[Register("ralsavik.droid.ColorSetting")]
	public class ColorSetting : FrameLayout
	{
		TextView textView;
		View colorView;

		public ColorSetting(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public ColorSetting(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		void Initialize()
		{
			// The child is inflated without a parent and then added, so it sits inside this
			// FrameLayout. Text and Color depend on the two lookups that follow.
			var view = View.Inflate(Context, Resource.Layout.color_setting, null);
			textView = view.FindViewById<TextView>(Resource.Id.textview);
			colorView = view.FindViewById<View>(Resource.Id.valueview);
			AddView(view);
            // Assigning through the setter paints the swatch black at creation, so Color and the
            // screen agree from the start.
            Color = MvxColors.Black;
		}

		public string Text
		{
			get
			{
				return textView.Text;
			}
			set
			{
				textView.Text = value;
			}
		}

        MvxColor _Color;
		public MvxColor Color
		{
			get
			{
                return _Color;
			}
			set
			{
                _Color = value;
                colorView.SetBackgroundColor(new Android.Graphics.Color(value.ARGB));
			}
		}

        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }
	}
}
