using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ralsavik.Core;

namespace Ralsavik.Droid
{
	/// <summary>
	/// Screens with a list whose rows are selected in a contextual action mode (CABMenu). A long press on a row
	/// of ListViewRes starts the action mode and selects the row; while it is open taps add or remove rows (the
	/// list runs no ItemClick then), and it ends when none is left. TPosition is the row's position.
	/// </summary>
	public abstract class SelectableListFragment<TViewModel, TPosition> : BaseFragment<TViewModel>, ActionMode.ICallback where TViewModel : BaseViewModel
	{
		readonly List<TPosition> _selection = new List<TPosition>();
		ActionMode _mode;

		protected abstract int CABMenu { get; }

		protected abstract int ListViewRes { get; }

		protected ListView ListView { get; private set; }

		public bool IsSelected
		{
			get { return _selection.Count > 0; }
		}

		// In selection order.
		public List<TPosition> SelectedPositions
		{
			get { return new List<TPosition>(_selection); }
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);
			ListView = view.FindViewById<ListView>(ListViewRes);
			ListView.ChoiceMode = ChoiceMode.MultipleModal;
			ListView.ItemLongClick += (s, e) => e.Handled = Toggle(e.Position, true);
			var expandable = ListView as ExpandableListView;
			if (expandable != null)
			{
				expandable.ChildClick += (s, e) => e.Handled = Toggle(expandable.GetFlatListPosition(ExpandableListView.GetPackedPositionForChild(e.GroupPosition, e.ChildPosition)), false);
			}
			else
			{
				ListView.ItemClick += (s, e) => Toggle(e.Position, false);
			}
			return view;
		}

		public override void OnDestroyView()
		{
			_mode?.Finish();
			base.OnDestroyView();
		}

		public void ClearSelection()
		{
			Select(new TPosition[0]);
		}

		protected void Select(IEnumerable<TPosition> positions)
		{
			_selection.Clear();
			_selection.AddRange(positions);
			ListView?.ClearChoices();
			foreach (var position in _selection)
			{
				var flat = FlatPosition(position);
				if (flat >= 0)
				{
					ListView.SetItemChecked(flat, true);
				}
			}
		}

		// The selectable position of a list row (false for rows that cannot be selected).
		protected abstract bool TryGetPosition(int flatPosition, out TPosition position);

		protected abstract int FlatPosition(TPosition position);

		bool Toggle(int flatPosition, bool longPress)
		{
			TPosition position;
			if ((_mode == null && !longPress) || !TryGetPosition(flatPosition, out position))
			{
				return false;
			}
			if (_mode == null)
			{
				_mode = Activity.StartActionMode(this);
			}
			var selection = new List<TPosition>(_selection);
			if (!selection.Remove(position))
			{
				selection.Add(position);
			}
			Select(selection);
			if (!IsSelected)
			{
				_mode?.Finish();
			}
			return true;
		}

		public virtual bool OnActionItemClicked(ActionMode mode, IMenuItem item)
		{
			return false;
		}

		public bool OnCreateActionMode(ActionMode mode, IMenu menu)
		{
			mode.MenuInflater.Inflate(CABMenu, menu);
			return true;
		}

		public void OnDestroyActionMode(ActionMode mode)
		{
			_mode = null;
			ClearSelection();
		}

		public bool OnPrepareActionMode(ActionMode mode, IMenu menu)
		{
			return false;
		}
	}

	public abstract class ListViewFragment<TViewModel> : SelectableListFragment<TViewModel, int> where TViewModel : BaseViewModel
	{
		// The first selected row (-1 for none); setting it moves the selection there.
		public int SelectedPosition
		{
			get { return IsSelected ? SelectedPositions[0] : -1; }
			set { Select(value >= 0 ? new[] { value } : new int[0]); }
		}

		protected override bool TryGetPosition(int flatPosition, out int position)
		{
			position = flatPosition;
			return flatPosition >= 0;
		}

		protected override int FlatPosition(int position)
		{
			return position;
		}
	}

	// Children are selected, as (group, child).
	public abstract class ExpandableListViewFragment<TViewModel> : SelectableListFragment<TViewModel, Tuple<int, int>> where TViewModel : BaseViewModel
	{
		protected override bool TryGetPosition(int flatPosition, out Tuple<int, int> position)
		{
			var packed = ((ExpandableListView)ListView).GetExpandableListPosition(flatPosition);
			var isChild = ExpandableListView.GetPackedPositionType(packed) == PackedPositionType.Child;
			position = isChild ? Tuple.Create(ExpandableListView.GetPackedPositionGroup(packed), ExpandableListView.GetPackedPositionChild(packed)) : null;
			return isChild;
		}

		protected override int FlatPosition(Tuple<int, int> position)
		{
			return ((ExpandableListView)ListView).GetFlatListPosition(ExpandableListView.GetPackedPositionForChild(position.Item1, position.Item2));
		}
	}
}
