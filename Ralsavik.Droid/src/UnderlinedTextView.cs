/*
 * A TextView that always draws its text underlined. Every constructor ORs in the underline paint
 * flag, so the effect holds for code creation, XML inflation and wrapping an existing Java object,
 * and other paint flags are kept.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace Ralsavik.Droid
{
    public class UnderlinedTextView : TextView
    {
        public UnderlinedTextView(Context context)
            : base(context)
        {
            this.PaintFlags = PaintFlags | PaintFlags.UnderlineText;
        }

        public UnderlinedTextView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            this.PaintFlags = PaintFlags | PaintFlags.UnderlineText;
        }

        public UnderlinedTextView(Context context, Android.Util.IAttributeSet attrs)
            : base(context, attrs)
        {
            this.PaintFlags = PaintFlags | PaintFlags.UnderlineText;
        }

        public UnderlinedTextView(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            this.PaintFlags = PaintFlags | PaintFlags.UnderlineText;
        }

        public UnderlinedTextView(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            this.PaintFlags = PaintFlags | PaintFlags.UnderlineText;
        }
    }
}
