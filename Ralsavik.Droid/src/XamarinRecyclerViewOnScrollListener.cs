/*
 * A RecyclerView scroll listener that raises LoadMoreEvent when the list is scrolled near its end,
 * for use with a LinearLayoutManager.
 */
using Android.Support.V7.Widget;
using System;
namespace Ralsavik.Droid
{
    /// <summary>
    /// Xamarin recycler view on scroll listener.
    /// </summary>
    public class XamarinRecyclerViewOnScrollListener : RecyclerView.OnScrollListener
    {

        /// <summary>
        /// Handler for the load more event.
        /// </summary>
        public delegate void LoadMoreEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Occurs when load more event.
        /// </summary>
        public event LoadMoreEventHandler LoadMoreEvent;
        /// <summary>
        /// Supplies the first visible position; it must be the manager attached to the observed
        /// RecyclerView.
        /// </summary>
        private readonly LinearLayoutManager LayoutManager;
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:Ralsavik.Droid.XamarinRecyclerViewOnScrollListener"/> class.
        /// </summary>
        /// <param name="layoutManager">Layout manager.</param>
        public XamarinRecyclerViewOnScrollListener(LinearLayoutManager layoutManager)
        {
            LayoutManager = layoutManager;
        }

        /// <summary>
        /// Ons the scrolled.
        /// </summary>
        /// <param name="recyclerView">Recycler view.</param>
        /// <param name="dx">Dx.</param>
        /// <param name="dy">Dy.</param>
        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            // End of list is estimated as attached children plus first visible position. For
            // example, 50 items, first visible 35 and 6 children give 41 ≥ 40, so the event fires.
            // It fires on every scroll callback while this holds, so handlers must tolerate
            // repeated calls.
            base.OnScrolled(recyclerView, dx, dy);
            var visibleItemCount = recyclerView.ChildCount;
            var totalItemCount = recyclerView.GetAdapter().ItemCount;
            var firstVisibleItemPosition = LayoutManager.FindFirstVisibleItemPosition();
            if (visibleItemCount + firstVisibleItemPosition >= totalItemCount - 10) //loads the rest when less than 10 items are left
            {
                // The event arguments are passed as null.
                LoadMoreEvent?.Invoke(this, null);
            }
        }
    }
}
