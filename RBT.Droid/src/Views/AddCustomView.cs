/*
 * Fragment in the main activity's content frame that lists the items of a custom workout and lets
 * the user act on one selected row through a contextual action bar. The ListViewFragment base
 * takes the layout, menu and list ids from the three overridden properties and tracks the
 * selection; OnActionItemClicked maps each menu item to a view-model call and keeps
 * SelectedPosition in step with moves.
 */
using Android.Content.PM;
using Android.Runtime;
using MvvmCross.Droid.Shared.Attributes;
using Ralsavik.Droid;
using RBT.Core;
using RBT.Core.ViewModels;

namespace RBT.Droid.Views
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("rbt.droid.views.AddCustomView")]
    public class AddCustomView : ListViewFragment<AddCustomViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.frag_addcustom;
            }
        }

        protected override int CABMenu
        {
            get
            {
                return Resource.Menu.addcustom_cab;
            }
        }

        protected override int ListViewRes
        {
            get
            {
                return Resource.Id.simpleExpandableListView;
            }
        }

        /// <summary>
        /// Returns false when nothing is selected, so the tap is ignored. Remove and edit finish
        /// the action mode, while move up and move down leave it open so the same row can be moved
        /// again.
        /// </summary>
        public override bool OnActionItemClicked(Android.Views.ActionMode mode, Android.Views.IMenuItem item)
        {
            if (!IsSelected)
                return false;

            switch (item.ItemId)
            {
                case Resource.Id.cm_remove:
                {
                    ViewModel.Delete(SelectedPosition);
                    // The selection is cleared before the mode ends because the deleted row's
                    // index no longer names that row.
                    ClearSelection();
                    mode.Finish();

                    return true;
                }

                case Resource.Id.cm_edit:
                {
                    ViewModel.EditItem(SelectedPosition);
                    mode.Finish();

                    return true;
                }

                case Resource.Id.cm_moveup:
                {
                    MoveUp();
                    return true;
                }

                case Resource.Id.cm_movedown:
                {
                    MoveDown();
                    return true;
                }

                default:
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The menu handler returns true at once; the index changes only after the view model
        /// reports a successful move. For example, a successful move of row 3 leaves
        /// SelectedPosition at 2, and a refused move keeps it at 3.
        /// </summary>
        async void MoveUp()
        {
            if (await ViewModel.MoveUp(SelectedPosition))
                SelectedPosition--;
        }

        async void MoveDown()
        {
            if (await ViewModel.MoveDown(SelectedPosition))
                SelectedPosition++;
        }
    }
}
