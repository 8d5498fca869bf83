/*
 * A labeled setting row: it inflates the text_setting layout and exposes its two text views as
 * Text and Value. The value text is recolored to show whether the row is enabled.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Ralsavik.Droid
{
    /// <summary>
    /// The Register name fixes the Java class name that layouts use to refer to this view.
    /// </summary>
    [Android.Runtime.Register("ralsavik.droid.TextSetting")]
    public class TextSetting : FrameLayout
    {
        public TextSetting(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        public TextSetting(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize();
        }

        TextView textView;
        TextView valueView;
        void Initialize()
        {
            // Inflating with a null root and then calling AddView puts the layout inside this
            // FrameLayout. Both constructors call this, so the text view fields are set before
            // Text or Value is used.
            View view = View.Inflate(Context, Ralsavik.Droid.Resource.Layout.text_setting, null);
            textView = view.FindViewById<TextView>(Resource.Id.textview);
            valueView = view.FindViewById<TextView>(Resource.Id.valueview);
            AddView(view);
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

        public string Value
        {
            get
            {
                return valueView.Text;
            }
            set
            {
                valueView.Text = value;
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
                // Only the value text changes color: the primary color when enabled and a fixed
                // gray when disabled. The label keeps its color.
                if (value)
                    valueView.SetTextColor(new Color(ContextCompat.GetColor(Context, Resource.Color.colorPrimary)));
                else
                    valueView.SetTextColor(Color.ParseColor("#AAAAAA"));
            }
        }
    }
}
