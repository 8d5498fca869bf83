/*
 * Fragment showing exercises in expandable groups, with a contextual action bar for acting on the
 * selected exercises. It keeps track of which groups are open across pause and resume. The first
 * view creation expands each group that has an exercise list, OnPause records the open groups and
 * OnResume reopens them. The ExpandableListViewFragment base supplies the selection as group and
 * child index pairs, which OnActionItemClicked passes to the view model.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Shared.Attributes;
using Ralsavik.Droid;
using RBT.Core.ViewModels;

namespace RBT.Droid.Views
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("rbt.droid.views.ExerciseSettingsView")]
    public class ExerciseSettingsView : ExpandableListViewFragment<ExerciseSettingsViewModel>
    {
        MvxExpandableListAdapter _ListAdapter;
        MvxExpandableListView _ListView;
        /// <summary>
        /// Indices of open groups. This stays null until the first OnCreateView; a recreated view
        /// keeps the stored list instead of applying the default expansion again.
        /// </summary>
        List<int> ExpandedGroups;

        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.frag_exercisesettings;
            }
        }

        protected override int CABMenu
        {
            get
            {
                return Resource.Menu.favorites_cab;
            }
        }

        protected override int ListViewRes
        {
            get
            {
                return Resource.Id.expandableListView;
            }
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var ret = base.OnCreateView(inflater, container, savedInstanceState);

            _ListView = ret.FindViewById<MvxExpandableListView>(ListViewRes);
            _ListAdapter = _ListView.ExpandableListAdapter as MvxExpandableListAdapter;

            _ListAdapter.ReloadOnAllItemsSourceSets = true;

            // Only the first creation chooses what is expanded, and groups whose Exercises list is
            // null stay collapsed. With three groups where the second has null exercises, groups 0
            // and 2 open and ExpandedGroups becomes [0, 2].
            if (ExpandedGroups == null)
            {
                ExpandedGroups = new List<int>();
                for (int i = 0; i < _ListAdapter.GroupCount; i++)
                {
                    if (ViewModel.ExerciseGroups[i].Exercises != null)
                    {
                        _ListView.ExpandGroup(i);
                        ExpandedGroups.Add(i);
                    }
                }
            }

            return ret;
        }

        public override void OnResume()
        {
            base.OnResume();

            // If no view has been created yet, there is nothing to restore.
            if (ExpandedGroups == null)
                return;
            
            foreach (var i in ExpandedGroups)
                _ListView.ExpandGroup(i);
        }

        public override void OnPause()
        {
            base.OnPause();
            if (ExpandedGroups == null)
                return;
            
            // The list is rebuilt from the live view, so groups the user opened or closed are
            // remembered for OnResume.
            ExpandedGroups.Clear();
            for (int i = 0; i < _ListAdapter.GroupCount; i++)
            {
                if (_ListView.IsGroupExpanded(i))
                    ExpandedGroups.Add(i);
            }
        }

        public override bool OnActionItemClicked(Android.Views.ActionMode mode, Android.Views.IMenuItem item)
        {
            if (!IsSelected)
                return false;

            switch (item.ItemId)
            {
                case Resource.Id.cm_edit:
                    {
                        // Edit uses only the first selected pair: Item1 picks the group and Item2
                        // the exercise within it. The action mode then ends.
                        ViewModel.Edit.Execute(ViewModel.ExerciseGroups[SelectedPositions[0].Item1].Exercises[SelectedPositions[0].Item2]);
                        mode.Finish();
                        return true;
                    }

                case Resource.Id.cm_decrease:
                    {
                        // Decrease and the cm_share item pass all selected pairs to the view model
                        // and keep the action mode open for repeated taps.
                        ViewModel.DecreaseResistance(SelectedPositions);
                        return true;
                    }

                case Resource.Id.cm_share:
                    {
                        ViewModel.IncreaseResistance(SelectedPositions);
                        return true;
                    }

                case Resource.Id.cm_changerating:
                    {
                        // Changing the rating applies to all selected pairs and ends the action
                        // mode.
                        ViewModel.DoChangeRating(SelectedPositions);
                        mode.Finish();

                        return true;
                    }

                default:
                    {
                        return false;
                    }
            }
        }
    }
}
