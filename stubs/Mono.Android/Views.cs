// Stand-in for Mono.Android's Android.Views View and ViewGroup: plain in-memory views with ids, state, clicks and children.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	public class InflateException : Exception
	{
		public InflateException(string message, Exception inner = null) : base(message, inner)
		{
		}
	}

	public class View : Java.Lang.Object
	{
		internal const string Ns = "http://schemas.android.com/apk/res/android";
		public const int NoId = -1;
		bool _enabled = true;

		public View(Context context)
		{
			Context = context;
		}

		// Reads android:id, visibility, enabled, tag, clickable, layout_width/height (subclasses read theirs).
		public View(Context context, IAttributeSet attrs) : this(context)
		{
			if (attrs != null)
				InitAttrs(attrs);
		}

		protected View(IntPtr javaReference, JniHandleOwnership transfer)
		{
		}

		public Context Context { get; }

		public int Id { get; set; } = NoId;

		public ViewStates Visibility { get; set; }

		public virtual bool Enabled
		{
			get => _enabled;
			set => _enabled = value;
		}

		public bool Clickable { get; set; }

		public bool Activated { get; set; }

		public Java.Lang.Object Tag { get; set; }

		public ViewGroup Parent { get; internal set; }

		public ViewGroup.LayoutParams LayoutParameters { get; set; }

		public Drawable Background { get; set; }

		// Visible here and in every parent.
		public bool IsShown => Visibility == ViewStates.Visible && (Parent == null || Parent.IsShown);

		public event EventHandler Click;

		public event EventHandler<LongClickEventArgs> LongClick;

		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs(bool handled)
			{
				Handled = handled;
			}

			public bool Handled { get; set; }
		}

		// A tap: raises Click; nothing when disabled.
		public virtual bool PerformClick()
		{
			// A disabled view returns false here without raising Click. Android's performClick
			// calls the click listener whatever the enabled state.
			if (!Enabled || Click == null)
				return false;
			Click(this, EventArgs.Empty);
			return true;
		}

		public virtual bool PerformLongClick()
		{
			if (!Enabled || LongClick == null)
				return false;
			var e = new LongClickEventArgs(true);
			LongClick(this, e);
			return e.Handled;
		}

		public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

		/// <summary>
		/// This is empty here, so no measure or layout pass follows. Android schedules one.
		/// </summary>
		public void RequestLayout()
		{
		}

		/// <summary>
		/// This is empty here, while Android takes focus away from the view.
		/// </summary>
		public void ClearFocus()
		{
		}

		public View FindViewById(int id) => Find(id);

		public T FindViewById<T>(int id) where T : View => (T)Find(id);

		internal virtual View Find(int id) => id != NoId && Id == id ? this : null;

		public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

		internal virtual void InitAttrs(IAttributeSet a)
		{
			if (a.GetAttributeValue(Ns, "id") is string id)
				Id = ResourceIdManager.ResolveReference(id);
			if (a.GetAttributeValue(Ns, "visibility") is string v)
				Visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
			if (a.GetAttributeValue(Ns, "enabled") is string e)
				_enabled = e != "false";
			Clickable = a.GetAttributeBooleanValue(Ns, "clickable", false);
			Tag = Content.Res.Resources.Text(a.GetAttributeValue(Ns, "tag"));
			LayoutParameters = new ViewGroup.LayoutParams(Size(a, "layout_width"), Size(a, "layout_height"));
		}

		/// <summary>
		/// Units are dropped, so 48dp and 48px both give 48. Android scales dp values by screen
		/// density.
		/// </summary>
		static int Size(IAttributeSet a, string name) => a.GetAttributeValue(Ns, name) switch
		{
			"match_parent" or "fill_parent" => -1,
			null or "wrap_content" => -2,
			var s => int.TryParse(Regex.Match(s, @"\d+").Value, out var n) ? n : -2,
		};
	}

	public class ViewGroup : View
	{
		readonly List<View> _children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public int ChildCount => _children.Count;

		public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

		public int IndexOfChild(View child) => _children.IndexOf(child);

		public virtual void AddView(View child) => AddView(child, -1);

		public virtual void AddView(View child, int index)
		{
			if (child.Parent != null)
				throw new InvalidOperationException("The specified child already has a parent.");
			child.Parent = this;
			child.LayoutParameters ??= new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
			_children.Insert(index < 0 ? _children.Count : index, child);
		}

		public virtual void RemoveView(View view)
		{
			if (_children.Remove(view))
				view.Parent = null;
		}

		public virtual void RemoveAllViews()
		{
			foreach (var c in _children)
				c.Parent = null;
			_children.Clear();
		}

		internal override View Find(int id) => base.Find(id) ?? _children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);

		public class LayoutParams : Java.Lang.Object
		{
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }

			public int Height { get; set; }
		}
	}
}
