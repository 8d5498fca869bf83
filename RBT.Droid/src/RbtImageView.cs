/*
 * An ImageView that can be tinted from a cross-platform MvxColor, registered under a Java name so
 * layouts can refer to it.
 */
using Android.Content;
using Android.Widget;
using Android.Util;
using MvvmCross.Platform.UI;
using Android.Graphics;

namespace RBT.Droid
{
    [Android.Runtime.Register("rbt.droid.RbtImageView")]
    public class RbtImageView : ImageView
    {
        public RbtImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        public RbtImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public RbtImageView(Context context) : base(context)
        {

        }

        public MvxColor Color
        {
            // The getter ignores any colour that was set and always returns MvxColor(0).
            get { return new MvxColor(0); }
            set
            {
                if (value != null)
                {
                    // SrcAtop tints only the image's drawn pixels and keeps their alpha.
                    SetColorFilter(new Android.Graphics.Color(value.ARGB), PorterDuff.Mode.SrcAtop);
                }
            }
        }


    }
}
