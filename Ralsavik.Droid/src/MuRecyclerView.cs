/*
 * MvvmCross recycler view that can be declared in layout XML and makes its adapter reload whenever
 * ItemsSource is assigned. Each public constructor that takes a Context funnels into the
 * four-argument one, which sets that flag.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using Android.Widget;
using Android.Support.V4.Widget;

namespace Ralsavik.Droid
{
	[Register("ralsavik.droid.MuRecyclerView")]
	public class MuRecyclerView : MvxRecyclerView
	{
		public MuRecyclerView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			
		}

		public MuRecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0, new MvxRecyclerAdapter())
		{
			
		}

		public MuRecyclerView(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs, defStyle, new MvxRecyclerAdapter())
		{
			
		}

		public MuRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter) : base(context, attrs, defStyle)
		{
            (Adapter as MvxRecyclerAdapter).ReloadOnAllItemsSourceSets = true;
		}
	}
}
