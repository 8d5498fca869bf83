// The dialog activity on screen (RatingView), closed by MainFragmentActivity on a ClosePresentationHint.
using Android.App;

namespace Ralsavik.Droid
{
	public interface ICurrentDialogActivity
	{
		Activity DialogActivity { get; set; }
	}

	public class CurrentDialogActivity : ICurrentDialogActivity
	{
		public Activity DialogActivity { get; set; }
	}
}
