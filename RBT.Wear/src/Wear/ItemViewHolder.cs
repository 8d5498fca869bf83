using Android.Content;
using Android.Support.Wearable.Views;
using Android.Views;
using Android.Widget;

namespace RBT.Wear
{
	/// <summary>
	/// One row of a watch list: a picture and a name (list_item).
	/// </summary>
	public class ItemViewHolder : WearableListView.ViewHolder
	{
		readonly ImageView _image;
		readonly TextView _name;

		public ItemViewHolder (View itemView, Context context) : base (itemView)
		{
			_image = itemView.FindViewById<ImageView> (Resource.Id.image);
			_name = itemView.FindViewById<TextView> (Resource.Id.name);
		}

		public string Text
		{
			set { _name.Text = value; }
		}

		public int Image
		{
			set { _image.SetImageResource (value); }
		}
	}
}
