// Stand-in for Mono.Android's adapter views and adapters (Android.Widget, Android.Database): every row is made at once, again on each data change.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Util;
using Android.Views;

namespace Android.Database
{
	public abstract class DataSetObserver : Java.Lang.Object
	{
		public virtual void OnChanged()
		{
		}
	}
}

namespace Android.Widget
{
	public interface IAdapter
	{
		int Count { get; }
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
		void RegisterDataSetObserver(DataSetObserver observer);
		void UnregisterDataSetObserver(DataSetObserver observer);
	}

	public interface IListAdapter : IAdapter
	{
	}

	public interface IExpandableListAdapter
	{
		int GroupCount { get; }
		int GetChildrenCount(int groupPosition);
		View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
		void RegisterDataSetObserver(DataSetObserver observer);
		void UnregisterDataSetObserver(DataSetObserver observer);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

		protected BaseAdapter()
		{
		}

		public abstract int Count { get; }

		public abstract long GetItemId(int position);

		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public virtual void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);

		public virtual void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);

		public virtual void NotifyDataSetChanged() => _observers.ToList().ForEach(o => o.OnChanged());
	}

	public enum ChoiceMode
	{
		Single = 1,
		MultipleModal = 3,
	}

	public abstract class AdapterView : ViewGroup
	{
		sealed class Observer : DataSetObserver
		{
			readonly AdapterView _view;

			public Observer(AdapterView view)
			{
				_view = view;
			}

			public override void OnChanged() => _view.Populate();
		}

		internal readonly DataSetObserver DataObserver;
		internal IAdapter RawAdapter;

		protected AdapterView(Context context) : base(context)
		{
			DataObserver = new Observer(this);
		}

		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			DataObserver = new Observer(this);
		}

		public int Count => RawAdapter?.Count ?? 0;

		/// <summary>
		/// With no adapter this gives -1, while Android's AdapterView gives INVALID_ROW_ID, which
		/// is long.MinValue.
		/// </summary>
		public long GetItemIdAtPosition(int position) => RawAdapter?.GetItemId(position) ?? -1;

		public event EventHandler<ItemClickEventArgs> ItemClick;

		public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

		// A tap on row position (view is that row).
		public virtual bool PerformItemClick(View view, int position, long id)
		{
			// This only raises ItemClick; Android's list views also update the checked rows here
			// when a choice mode is set, which this stub never does.
			if (ItemClick == null)
				return false;
			ItemClick(this, new ItemClickEventArgs(this, view, position, id));
			return true;
		}

		// A long press on row position; true when a handler took it.
		public bool PerformItemLongClick(View view, int position, long id)
		{
			if (ItemLongClick == null)
				return false;
			var e = new ItemLongClickEventArgs(true, this, view, position, id);
			ItemLongClick(this, e);
			return e.Handled;
		}

		internal void SetRawAdapter(IAdapter adapter)
		{
			RawAdapter?.UnregisterDataSetObserver(DataObserver);
			RawAdapter = adapter;
			adapter?.RegisterDataSetObserver(DataObserver);
			Populate();
		}

		internal void AddRow(View row)
		{
			row.Parent?.RemoveView(row);
			AddView(row);
		}

		internal abstract void Populate();

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
			{
				(Parent, View, Position, Id) = (parent, view, position, id);
			}

			public AdapterView Parent { get; }

			public View View { get; }

			public int Position { get; }

			public long Id { get; }
		}

		public class ItemLongClickEventArgs : ItemClickEventArgs
		{
			public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
			{
				Handled = handled;
			}

			public bool Handled { get; set; }
		}
	}

	// Its children are all the rows (GetChildAt(position)); checked rows are Activated.
	public class ListView : AdapterView
	{
		readonly HashSet<int> _checked = new HashSet<int>();

		public ListView(Context context) : base(context)
		{
		}

		public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public IListAdapter Adapter
		{
			get => RawAdapter as IListAdapter;
			// Checked positions survive an adapter change here, while Android's list view clears
			// its choices when it is given a new adapter.
			set => SetRawAdapter(value);
		}

		public ChoiceMode ChoiceMode { get; set; }

		public void SetItemChecked(int position, bool value)
		{
			// Android ignores this call when the choice mode is none; here the check is kept
			// whatever ChoiceMode holds, including its default 0.
			if (value && ChoiceMode == ChoiceMode.Single)
				_checked.Clear();
			if (value)
				_checked.Add(position);
			else
				_checked.Remove(position);
			Mark();
		}

		public void ClearChoices()
		{
			_checked.Clear();
			Mark();
		}

		internal void Mark()
		{
			for (var i = 0; i < ChildCount; i++)
				GetChildAt(i).Activated = _checked.Contains(i);
		}

		internal override void Populate()
		{
			RemoveAllViews();
			for (var i = 0; i < Count; i++)
				AddRow(RawAdapter.GetView(i, null, this));
			Mark();
		}
	}

	public enum PackedPositionType
	{
		Group = 0,
		Child = 1,
		Null = 2,
	}

	// Children are the group rows, each followed by its child rows when expanded (flat positions).
	public class ExpandableListView : ListView
	{
		public const long PackedPositionValueNull = 0xFFFFFFFFL;
		readonly HashSet<int> _expanded = new HashSet<int>();
		readonly List<long> _flat = new List<long>();
		IExpandableListAdapter _adapter;

		public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public IExpandableListAdapter ExpandableListAdapter => _adapter;

		/// <summary>
		/// The inherited Adapter setter still works on this view in the stub, while Android's
		/// ExpandableListView throws when it is given a plain list adapter.
		/// </summary>
		public void SetAdapter(IExpandableListAdapter adapter)
		{
			_adapter?.UnregisterDataSetObserver(DataObserver);
			_adapter = adapter;
			adapter?.RegisterDataSetObserver(DataObserver);
			Populate();
		}

		public event EventHandler<GroupClickEventArgs> GroupClick;

		public event EventHandler<ChildClickEventArgs> ChildClick;

		public bool IsGroupExpanded(int groupPosition) => _expanded.Contains(groupPosition);

		public bool ExpandGroup(int groupPosition) => Expand(groupPosition, true);

		bool Expand(int group, bool expand)
		{
			if (expand ? !_expanded.Add(group) : !_expanded.Remove(group))
				return false;
			Populate();
			return true;
		}

		public long GetExpandableListPosition(int flatListPosition) => flatListPosition >= 0 && flatListPosition < _flat.Count ? _flat[flatListPosition] : PackedPositionValueNull;

		public int GetFlatListPosition(long packedPosition) => _flat.IndexOf(packedPosition);

		public static long GetPackedPositionForGroup(int groupPosition) => (groupPosition & 0x7FFFFFFFL) << 32;

		public static long GetPackedPositionForChild(int groupPosition, int childPosition) => long.MinValue | ((groupPosition & 0x7FFFFFFFL) << 32) | (uint)childPosition;

		public static PackedPositionType GetPackedPositionType(long packedPosition) => packedPosition == PackedPositionValueNull ? PackedPositionType.Null : packedPosition < 0 ? PackedPositionType.Child : PackedPositionType.Group;

		public static int GetPackedPositionGroup(long packedPosition) => packedPosition == PackedPositionValueNull ? -1 : (int)((packedPosition >> 32) & 0x7FFFFFFF);

		public static int GetPackedPositionChild(long packedPosition) => packedPosition < 0 ? (int)(packedPosition & 0xFFFFFFFF) : -1;

		// A child row raises ChildClick; a group row raises GroupClick and, unless handled, toggles the group.
		public override bool PerformItemClick(View view, int position, long id)
		{
			var p = GetExpandableListPosition(position);
			var group = GetPackedPositionGroup(p);
			if (GetPackedPositionType(p) == PackedPositionType.Child)
			{
				var c = new ChildClickEventArgs(true, this, view, group, GetPackedPositionChild(p), id);
				ChildClick?.Invoke(this, c);
				return ChildClick != null && c.Handled;
			}
			if (group < 0)
				return false;
			var g = new GroupClickEventArgs(false, this, view, group, id);
			GroupClick?.Invoke(this, g);
			if (!g.Handled)
				Expand(group, !IsGroupExpanded(group));
			return true;
		}

		internal override void Populate()
		{
			if (_adapter == null)
			{
				base.Populate();
				return;
			}
			RemoveAllViews();
			_flat.Clear();
			for (var g = 0; g < _adapter.GroupCount; g++)
			{
				var open = _expanded.Contains(g);
				AddRow(_adapter.GetGroupView(g, open, null, this));
				_flat.Add(GetPackedPositionForGroup(g));
				var n = open ? _adapter.GetChildrenCount(g) : 0;
				for (var c = 0; c < n; c++)
				{
					AddRow(_adapter.GetChildView(g, c, c == n - 1, null, this));
					_flat.Add(GetPackedPositionForChild(g, c));
				}
			}
			Mark();
		}

		public class GroupClickEventArgs : EventArgs
		{
			public GroupClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, long id)
			{
				(Handled, Parent, ClickedView, GroupPosition, Id) = (handled, parent, clickedView, groupPosition, id);
			}

			public bool Handled { get; set; }

			public ExpandableListView Parent { get; }

			public View ClickedView { get; }

			public int GroupPosition { get; }

			public long Id { get; }
		}

		public class ChildClickEventArgs : GroupClickEventArgs
		{
			public ChildClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id) : base(handled, parent, clickedView, groupPosition, id)
			{
				ChildPosition = childPosition;
			}

			public int ChildPosition { get; }
		}
	}
}
