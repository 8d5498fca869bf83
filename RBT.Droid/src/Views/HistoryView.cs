/*
 * Fragment for the workout history screen. In portrait it finds the calendar view, hides the
 * calendar's own title and shows the displayed month in the toolbar instead, updating it whenever
 * the month changes. The options menu's remove item runs the view model's DeleteWorkout command.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using MvvmCross.Droid.Shared.Attributes;
using Ralsavik.Droid;
using RBT.Core.ViewModels;

namespace RBT.Droid.Views
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("rbt.droid.views.HistoryView")]
    public class HistoryView : BaseFragment<HistoryViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.frag_history;
            }
        }

        Ralsavik.MuCalendarView calview;
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var ret = base.OnCreateView(inflater, container, savedInstanceState);

            // In landscape the calendar is not looked up and no month handler is attached.
            if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
            {
                calview = ret.FindViewById<Ralsavik.MuCalendarView>(Resource.Id.calendarView);

                // The "y" format gives the current culture's year-month pattern, such as the month
                // name followed by the year in English.
                ToolbarTitle = calview.CurrentMonth.ToString("y");
                calview.ShowTitle = false;

                // Removing before adding keeps exactly one subscription, even if the handler is
                // already attached to this calendar.
                calview.CurrentMonthChanged -= Cal_CurrentMonthChanged;
                calview.CurrentMonthChanged += Cal_CurrentMonthChanged;
            }

            return ret;
        }

        void Cal_CurrentMonthChanged(object sender, System.EventArgs e)
        {
            ToolbarTitle = calview.CurrentMonth.ToString("y");
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            switch(item.ItemId)
            {
                case Resource.Id.cm_remove:
                    {
                        // The command runs with a null parameter, and the item still goes on to
                        // the base handler afterwards.
                        ViewModel.DeleteWorkout.Execute(null);
                        break;
                    }
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
