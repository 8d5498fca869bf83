// Stand-in for Mono.Android's adapter views and adapters (Android.Widget, Android.Database): every row is made at once, again on each data change.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Database
{
	public abstract class DataSetObserver : Java.Lang.Object
	{
		public virtual void OnChanged()
		{
		}

		public virtual void OnInvalidated()
		{
		}
	}
}

namespace Android.Widget
{
	public interface IAdapter
	{
		int Count { get; }
		bool HasStableIds { get; }
		bool IsEmpty { get; }
		int ViewTypeCount { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		int GetItemViewType(int position);
		View GetView(int position, View convertView, ViewGroup parent);
		void RegisterDataSetObserver(DataSetObserver observer);
		void UnregisterDataSetObserver(DataSetObserver observer);
	}

	public interface IListAdapter : IAdapter
	{
		bool AreAllItemsEnabled();
		bool IsEnabled(int position);
	}

	public interface ISpinnerAdapter : IAdapter
	{
		View GetDropDownView(int position, View convertView, ViewGroup parent);
	}

	public interface IExpandableListAdapter
	{
		int GroupCount { get; }
		bool HasStableIds { get; }
		int GetChildrenCount(int groupPosition);
		Java.Lang.Object GetGroup(int groupPosition);
		Java.Lang.Object GetChild(int groupPosition, int childPosition);
		long GetGroupId(int groupPosition);
		long GetChildId(int groupPosition, int childPosition);
		View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
		bool IsChildSelectable(int groupPosition, int childPosition);
		void RegisterDataSetObserver(DataSetObserver observer);
		void UnregisterDataSetObserver(DataSetObserver observer);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

		protected BaseAdapter()
		{
		}

		protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer)
		{
		}

		public abstract int Count { get; }

		public abstract Java.Lang.Object GetItem(int position);

		public abstract long GetItemId(int position);

		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);

		public virtual bool HasStableIds => false;

		public virtual bool IsEmpty => Count == 0;

		public virtual int ViewTypeCount => 1;

		public virtual int GetItemViewType(int position) => 0;

		public virtual bool AreAllItemsEnabled() => true;

		public virtual bool IsEnabled(int position) => true;

		public virtual void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);

		public virtual void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);

		public virtual void NotifyDataSetChanged() => _observers.ToList().ForEach(o => o.OnChanged());

		public virtual void NotifyDataSetInvalidated() => _observers.ToList().ForEach(o => o.OnInvalidated());
	}

	public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
	{
		readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

		public abstract int GroupCount { get; }

		public abstract bool HasStableIds { get; }

		public abstract int GetChildrenCount(int groupPosition);

		public abstract Java.Lang.Object GetGroup(int groupPosition);

		public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);

		public abstract long GetGroupId(int groupPosition);

		public abstract long GetChildId(int groupPosition, int childPosition);

		public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);

		public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);

		public abstract bool IsChildSelectable(int groupPosition, int childPosition);

		public virtual void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);

		public virtual void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);

		public virtual void NotifyDataSetChanged() => _observers.ToList().ForEach(o => o.OnChanged());
	}

	public enum ChoiceMode
	{
		None = 0,
		Single = 1,
		Multiple = 2,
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

			public override void OnInvalidated() => _view.Populate();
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

		public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);

		public long GetItemIdAtPosition(int position) => RawAdapter?.GetItemId(position) ?? -1;

		public event EventHandler<ItemClickEventArgs> ItemClick;

		public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

		public event EventHandler<ItemSelectedEventArgs> ItemSelected;

		// A tap on row position (view is that row).
		public virtual bool PerformItemClick(View view, int position, long id)
		{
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

		internal void RaiseItemSelected(View view, int position) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, GetItemIdAtPosition(position)));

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

		public class ItemSelectedEventArgs : ItemClickEventArgs
		{
			public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
			{
			}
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

		public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
		{
		}

		public IListAdapter Adapter
		{
			get => RawAdapter as IListAdapter;
			set => SetRawAdapter(value);
		}

		public ChoiceMode ChoiceMode { get; set; }

		public int CheckedItemCount => _checked.Count;

		public int CheckedItemPosition => _checked.Count == 1 ? _checked.First() : -1;

		public bool IsItemChecked(int position) => _checked.Contains(position);

		public void SetItemChecked(int position, bool value)
		{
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

		public ExpandableListView(Context context) : base(context)
		{
		}

		public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public IExpandableListAdapter ExpandableListAdapter => _adapter;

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

		public bool CollapseGroup(int groupPosition) => Expand(groupPosition, false);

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

	// Its one child is the selected row; the first row is selected (ItemSelected) when the data arrives.
	public class Spinner : AdapterView
	{
		public Spinner(Context context) : base(context)
		{
		}

		public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ISpinnerAdapter Adapter
		{
			get => RawAdapter as ISpinnerAdapter;
			set => SetRawAdapter(value);
		}

		public string Prompt { get; set; }

		public int SelectedItemPosition { get; private set; } = -1;

		public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 ? GetItemAtPosition(SelectedItemPosition) : null;

		public void SetSelection(int position)
		{
			if (position == SelectedItemPosition || position < 0 || position >= Count)
				return;
			SelectedItemPosition = position;
			Populate();
			RaiseItemSelected(GetChildAt(0), position);
		}

		internal override void Populate()
		{
			RemoveAllViews();
			SelectedItemPosition = Math.Min(SelectedItemPosition, Count - 1);
			if (SelectedItemPosition < 0 && Count > 0)
			{
				SetSelection(0);
				return;
			}
			if (SelectedItemPosition >= 0)
				AddRow(RawAdapter.GetView(SelectedItemPosition, null, this));
		}
	}
}
