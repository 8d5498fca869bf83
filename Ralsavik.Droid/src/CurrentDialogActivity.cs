using Android.App;

namespace Ralsavik.Droid
{
	public interface ICurrentDialogActivity
	{
		Activity DialogActivity { get; set; }
	}

	/// <summary>
	/// The dialog activity on screen (RatingView), closed by MainFragmentActivity on a ClosePresentationHint.
	/// </summary>
	public class CurrentDialogActivity : ICurrentDialogActivity
	{
		public Activity DialogActivity { get; set; }
	}
}
