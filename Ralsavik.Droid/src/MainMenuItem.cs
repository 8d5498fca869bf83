/*
 * Clickable menu row with a title, an optional subtitle and a tinted image. The image serves two
 * properties. IsChecked shows or hides it as a check mark, and Order swaps it to an up or down
 * arrow, so both write the same view's visibility and the last write wins. The subtitle is shown
 * only while the row reads as checked and has non-empty text.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Ralsavik.Core;

namespace Ralsavik.Droid
{
	public class MainMenuItem : LinearLayout
	{
		TextView TitleView;
		TextView SubTitleView;
        ImageView ImageView;

		public MainMenuItem (Context context) : base (context)
		{
            Build(context);
		}

		public MainMenuItem (Context context, IAttributeSet attrs) : base (context, attrs)
		{
            Build(context);
		}

		public MainMenuItem (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
		{
            Build(context);
		}

        void Build(Context context)
        {
            this.AddView(Android.Views.View.Inflate(context, Resource.Layout.main_menu_item, null));
            TitleView = FindViewById<TextView>(Resource.Id.Title);
			SubTitleView = FindViewById<TextView>(Resource.Id.SubTitle);
			ImageView = FindViewById<ImageView>(Resource.Id.Image);
			// The tint applies to whatever drawable the image later shows, including the key_up
			// and key_down arrows.
			ImageView.SetColorFilter(new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.colorPrimary)));
            this.Clickable = true;
            SubTitleView.Visibility = ViewStates.Gone;
        }

        public string Title
        {
            get
            {
                return TitleView.Text;
            }
            set
            {
                TitleView.Text = value;
            }
        }

		public string SubTitle
		{
			get
			{
				return SubTitleView.Text;
			}
			set
			{
				SubTitleView.Text = value;
				// Uses IsChecked, which is the image's visibility. On a checked row, setting "x"
				// shows the subtitle and setting "" hides it.
				SubTitleView.Visibility = IsChecked && SubTitle != "" ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		public bool IsChecked
        {
            get
            {
                return ImageView.Visibility == ViewStates.Visible;
            }
            set
            {
                // Invisible keeps the image's space, so unchecked rows stay aligned with checked
                // ones.
                ImageView.Visibility = value ? ViewStates.Visible : ViewStates.Invisible;
				SubTitleView.Visibility = value && SubTitle != "" ? ViewStates.Visible : ViewStates.Gone;
			}
		}

        Ralsavik.Core.OrderEnum _Order;
		public Ralsavik.Core.OrderEnum Order
		{
			get
			{
				return _Order;
			}
			set
			{
                // Order also changes what IsChecked reports, because IsChecked reads the image's
                // visibility. Order None makes IsChecked false, and any other value makes it true.
                _Order = value;
                if (_Order == OrderEnum.None)
                {
                    ImageView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    ImageView.Visibility = ViewStates.Visible;
                    if (_Order == OrderEnum.Ascending)
                    {
                        ImageView.SetImageResource(Resource.Drawable.key_up);
                    }
                    else
                    {
                        ImageView.SetImageResource(Resource.Drawable.key_down);
                    }
                }
			}
		}
    }
}
