// Stand-in for MvvmCross 4 Binding.Droid list views and adapters and the Support.V7 RecyclerView ones: rows binding-inflated from item templates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Platform.Core;
using AndroidRecyclerView = Android.Support.V7.Widget.RecyclerView;

namespace MvvmCross.Binding.Droid.Views
{
	// Rows are ItemTemplateId inflated with the item as DataContext (a TextView with the item's text without a template).
	public class MvxAdapter : BaseAdapter
	{
		private readonly Dictionary<long, IMvxBindingContext> _rows = new Dictionary<long, IMvxBindingContext>();
		private IEnumerable _itemsSource;

		public MvxAdapter(Context context)
		{
			Context = context;
		}

		public Context Context { get; private set; }

		public int ItemTemplateId { get; set; }

		// Also reload when the same collection is set again.
		public bool ReloadOnAllItemsSourceSets { get; set; }

		public IEnumerable ItemsSource
		{
			get { return _itemsSource; }
			set
			{
				if (MvxListViews.SwapItemsSource(ref _itemsSource, value, ReloadOnAllItemsSourceSets, OnCollectionChanged))
				{
					NotifyDataSetChanged();
				}
			}
		}

		public override int Count
		{
			get { return _itemsSource is IList list ? list.Count : _itemsSource?.Cast<object>().Count() ?? 0; }
		}

		public object GetRawItem(int position)
		{
			return position < 0 ? null : _itemsSource is IList list ? (position < list.Count ? list[position] : null) : _itemsSource?.Cast<object>().ElementAtOrDefault(position);
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// convertView is ignored, so every call inflates and binds a fresh row, whereas the
			// real MvxAdapter reuses a recycled convertView and only swaps its DataContext.
			return CreateRow(position, ItemTemplateId, GetRawItem(position), parent);
		}

		public override void NotifyDataSetChanged()
		{
			foreach (var row in _rows.Values)
			{
				row.ClearAllBindings();
			}
			_rows.Clear();
			base.NotifyDataSetChanged();
		}

		// The row made before under the same key loses its bindings.
		protected View CreateRow(long key, int templateId, object item, ViewGroup parent)
		{
			if (_rows.Remove(key, out var old))
			{
				old.ClearAllBindings();
			}
			if (templateId == 0)
			{
				return new TextView(Context) { Text = item?.ToString() };
			}
			var context = new MvxBindingContext(item);
			_rows[key] = context;
			return MvxAndroidBindings.Inflate(Context, context, templateId, parent, false);
		}

		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			MvxMainThreadDispatcher.InvokeOnMainThread(NotifyDataSetChanged);
		}
	}

	/// <summary>
	/// Unlike the real MvxFilteringAdapter, this stub does no filtering: it does not implement
	/// IFilterable and has no PartialText.
	/// </summary>
	public class MvxFilteringAdapter : MvxAdapter
	{
		public MvxFilteringAdapter(Context context) : base(context)
		{
		}
	}

	// Groups are the items; each group's children are the group enumerated (an IEnumerable; a null enumerator means none).
	public class MvxExpandableListAdapter : MvxAdapter, IExpandableListAdapter
	{
		public MvxExpandableListAdapter(Context context) : base(context)
		{
		}

		public int GroupTemplateId { get; set; }

		public int GroupCount
		{
			get { return Count; }
		}

		public static IList<object> Children(object group)
		{
			var children = new List<object>();
			var enumerator = group is string ? null : (group as IEnumerable)?.GetEnumerator();
			while (enumerator != null && enumerator.MoveNext())
			{
				children.Add(enumerator.Current);
			}
			return children;
		}

		public object GetRawChild(int groupPosition, int childPosition)
		{
			var children = Children(GetRawItem(groupPosition));
			return childPosition >= 0 && childPosition < children.Count ? children[childPosition] : null;
		}

		public int GetChildrenCount(int groupPosition)
		{
			return Children(GetRawItem(groupPosition)).Count;
		}

		public View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
		{
			return CreateRow(ExpandableListView.GetPackedPositionForGroup(groupPosition), GroupTemplateId, GetRawItem(groupPosition), parent);
		}

		public View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
		{
			return CreateRow(ExpandableListView.GetPackedPositionForChild(groupPosition, childPosition), ItemTemplateId, GetRawChild(groupPosition, childPosition), parent);
		}
	}

	internal static class MvxListViews
	{
		// Moves the collection-changed handler to the new source; false when the same source is set again and needs no reload.
		public static bool SwapItemsSource(ref IEnumerable itemsSource, IEnumerable value, bool reloadAll, NotifyCollectionChangedEventHandler handler)
		{
			if (ReferenceEquals(itemsSource, value) && !reloadAll)
			{
				return false;
			}
			if (itemsSource is INotifyCollectionChanged old)
			{
				old.CollectionChanged -= handler;
			}
			itemsSource = value;
			if (value is INotifyCollectionChanged observable)
			{
				observable.CollectionChanged += handler;
			}
			return true;
		}

		// In a multiple-modal list with an action mode open, taps select rows instead (as Android's list does).
		public static bool InActionMode(ListView view)
		{
			return view.ChoiceMode == ChoiceMode.MultipleModal && (view.Context as Activity)?.CurrentActionMode != null;
		}

		public static bool Execute(ICommand command, object item)
		{
			if (command == null || !command.CanExecute(item))
			{
				return false;
			}
			command.Execute(item);
			return true;
		}
	}

	// local:MvxItemTemplate; a tap sets SelectedItemPosition (two-way) and runs ItemClick with the row's item.
	public class MvxListView : ListView
	{
		private int _selectedItemPosition = -1;

		public MvxListView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context))
		{
		}

		public MvxListView(Context context, IAttributeSet attrs, MvxAdapter adapter) : base(context, attrs)
		{
			adapter.ItemTemplateId = MvxAndroidBindings.TemplateId(attrs, "MvxItemTemplate");
			Adapter = adapter;
		}

		private MvxAdapter MvxAdapter
		{
			get { return Adapter as MvxAdapter; }
		}

		public IEnumerable ItemsSource
		{
			get { return MvxAdapter?.ItemsSource; }
			set { MvxAdapter.ItemsSource = value; }
		}

		/// <summary>
		/// Only a click command exists here; the real MvxListView also offers an ItemLongClick
		/// command.
		/// </summary>
		public new ICommand ItemClick { get; set; }

		public event EventHandler SelectedItemPositionChanged;

		// The selected row is shown Activated.
		public int SelectedItemPosition
		{
			get { return _selectedItemPosition; }
			set
			{
				_selectedItemPosition = value;
				ClearChoices();
				if (value >= 0)
				{
					SetItemChecked(value, true);
				}
			}
		}

		public override bool PerformItemClick(View view, int position, long id)
		{
			if (MvxListViews.InActionMode(this))
			{
				return base.PerformItemClick(view, position, id);
			}
			var selected = position != _selectedItemPosition && SelectedItemPositionChanged != null;
			if (selected)
			{
				SelectedItemPosition = position;
				SelectedItemPositionChanged(this, EventArgs.Empty);
			}
			var handled = base.PerformItemClick(view, position, id);
			return MvxListViews.Execute(ItemClick, MvxAdapter?.GetRawItem(position)) || handled || selected;
		}
	}

	// local:MvxGroupItemTemplate and local:MvxItemTemplate; a tap on a child runs ItemClick with the child item.
	public class MvxExpandableListView : ExpandableListView
	{
		public MvxExpandableListView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxExpandableListAdapter(context))
		{
		}

		public MvxExpandableListView(Context context, IAttributeSet attrs, MvxExpandableListAdapter adapter) : base(context, attrs)
		{
			adapter.ItemTemplateId = MvxAndroidBindings.TemplateId(attrs, "MvxItemTemplate");
			adapter.GroupTemplateId = MvxAndroidBindings.TemplateId(attrs, "MvxGroupItemTemplate");
			SetAdapter(adapter);
		}

		private MvxExpandableListAdapter MvxAdapter
		{
			get { return ExpandableListAdapter as MvxExpandableListAdapter; }
		}

		public IEnumerable ItemsSource
		{
			get { return MvxAdapter?.ItemsSource; }
			set { MvxAdapter.ItemsSource = value; }
		}

		public new ICommand ItemClick { get; set; }

		public override bool PerformItemClick(View view, int position, long id)
		{
			var packed = GetExpandableListPosition(position);
			var modal = MvxListViews.InActionMode(this);
			var handled = base.PerformItemClick(view, position, id);
			if (modal || GetPackedPositionType(packed) != PackedPositionType.Child)
			{
				return handled;
			}
			return MvxListViews.Execute(ItemClick, MvxAdapter?.GetRawChild(GetPackedPositionGroup(packed), GetPackedPositionChild(packed))) || handled;
		}
	}

	// OnItemClick (a picked suggestion) sets SelectedObject.
	public class MvxAutoCompleteTextView : AutoCompleteTextView
	{
		public MvxAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Adapter = new MvxFilteringAdapter(context) { ItemTemplateId = MvxAndroidBindings.TemplateId(attrs, "MvxItemTemplate") };
		}

		protected MvxAutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public object SelectedObject { get; private set; }

		public event EventHandler SelectedObjectChanged;

		/// <summary>
		/// Nothing in this stub subscribes OnItemClick to the view's ItemClick event, so
		/// SelectedObject stays null unless a subclass calls it; the real MvxAutoCompleteTextView
		/// wires it up in its constructor and also exposes PartialText.
		/// </summary>
		protected virtual void OnItemClick(int position)
		{
			SelectedObject = (Adapter as MvxAdapter)?.GetRawItem(position);
			SelectedObjectChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
	using MvvmCross.Binding.Droid.Views;

	public interface IMvxRecyclerAdapter
	{
	}

	// Each holder's view is ItemTemplateId inflated in its own binding context; a tap runs ItemClick with the item.
	public class MvxRecyclerAdapter : AndroidRecyclerView.Adapter, IMvxRecyclerAdapter
	{
		private IEnumerable _itemsSource;

		public MvxRecyclerAdapter()
		{
		}

		public int ItemTemplateId { get; set; }

		public ICommand ItemClick { get; set; }

		public bool ReloadOnAllItemsSourceSets { get; set; }

		public IEnumerable ItemsSource
		{
			get { return _itemsSource; }
			set
			{
				if (MvxListViews.SwapItemsSource(ref _itemsSource, value, ReloadOnAllItemsSourceSets, OnCollectionChanged))
				{
					NotifyDataSetChanged();
				}
			}
		}

		public override int ItemCount
		{
			get { return _itemsSource?.Cast<object>().Count() ?? 0; }
		}

		public override AndroidRecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var context = new MvxBindingContext();
			var view = ItemTemplateId == 0 ? new TextView(parent.Context) : MvxAndroidBindings.Inflate(parent.Context, context, ItemTemplateId, parent, false);
			var holder = new MvxRecyclerViewHolder(view, context);
			view.Click += (s, e) => MvxListViews.Execute(ItemClick, context.DataContext);
			return holder;
		}

		public override void OnBindViewHolder(AndroidRecyclerView.ViewHolder holder, int position)
		{
			var item = _itemsSource?.Cast<object>().ElementAtOrDefault(position);
			((MvxRecyclerViewHolder)holder).BindingContext.DataContext = item;
			if (ItemTemplateId == 0)
			{
				((TextView)holder.ItemView).Text = item?.ToString();
			}
		}

		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Any collection change reloads the whole list here, whereas the real
			// MvxRecyclerAdapter turns Add, Remove, Move and Replace events into item-range
			// notifications so only the affected rows change.
			MvxMainThreadDispatcher.InvokeOnMainThread(NotifyDataSetChanged);
		}
	}

	public class MvxRecyclerViewHolder : AndroidRecyclerView.ViewHolder, IMvxBindingContextOwner
	{
		public MvxRecyclerViewHolder(View itemView, IMvxBindingContext context) : base(itemView)
		{
			BindingContext = context;
		}

		public IMvxBindingContext BindingContext { get; set; }
	}

	[Register("mvvmcross.droid.support.v7.recyclerview.MvxRecyclerView")]
	public class MvxRecyclerView : AndroidRecyclerView
	{
		public MvxRecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(context));
			SetAdapter(new MvxRecyclerAdapter { ItemTemplateId = MvxAndroidBindings.TemplateId(attrs, "MvxItemTemplate") });
		}

		/// <summary>
		/// The adapter interface has no members in this stub and the view has no ItemsSource,
		/// ItemClick or ItemTemplateId of its own, unlike the real MvxRecyclerView, so they must be
		/// set on the concrete MvxRecyclerAdapter.
		/// </summary>
		public new IMvxRecyclerAdapter Adapter
		{
			get { return GetAdapter() as IMvxRecyclerAdapter; }
		}
	}
}

namespace MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates
{
	internal static class NamespacePlaceholder
	{
	}
}
