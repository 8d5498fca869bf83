/*
 * Auto-complete text box that can be declared in layout XML under its Java name and extends the
 * MvvmCross bound version. Its item-click override does nothing and doesn't call the base version.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Droid.Platform;
using Object = Java.Lang.Object;

namespace Ralsavik.Droid
{
    [Register("ralsavik.droid.MuAutoCompleteTextView")]
    public class MuAutoCompleteTextView : MvxAutoCompleteTextView
    {
        public MuAutoCompleteTextView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxFilteringAdapter(context))
        {
        }

        public MuAutoCompleteTextView(Context context, IAttributeSet attrs, MvxFilteringAdapter adapter) : base(context, attrs)
        {
        }

        /// <summary>
        /// The Android runtime calls this constructor when it wraps an existing Java instance.
        /// </summary>
        protected MuAutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnItemClick(int position)
        {
        }
    }
}
