// Stand-in for Google Play services AdMob (Android.Gms.Ads: AdView, InterstitialAd, AdRequest, AdSize, AdListener): no ad is ever loaded or shown.
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Gms.Ads
{
	public class AdSize : Java.Lang.Object
	{
		public static readonly AdSize SmartBanner = new AdSize();

		AdSize()
		{
		}
	}

	public class AdRequest : Java.Lang.Object
	{
		public const int ErrorCodeNoFill = 3;

		AdRequest()
		{
		}

		public class Builder : Java.Lang.Object
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public abstract class AdListener : Java.Lang.Object
	{
		public virtual void OnAdLoaded()
		{
		}

		public virtual void OnAdFailedToLoad(int errorCode)
		{
		}
	}

	// A banner that stays empty: loading fills nothing.
	public class AdView : ViewGroup
	{
		public AdView(Context context) : base(context)
		{
		}

		public AdSize AdSize { get; set; }

		public string AdUnitId { get; set; }

		public void LoadAd(AdRequest request)
		{
		}

		public void Resume()
		{
		}

		public void Pause()
		{
		}

		public void Destroy()
		{
		}
	}

	// An interstitial that never loads: LoadAd reports ErrorCodeNoFill to the listener (posted), so Show is never reached.
	public class InterstitialAd : Java.Lang.Object
	{
		public InterstitialAd(Context context)
		{
		}

		public string AdUnitId { get; set; }

		public AdListener AdListener { get; set; }

		public void LoadAd(AdRequest request)
		{
			var listener = AdListener;
			if (listener != null)
				new Handler().Post(() => listener.OnAdFailedToLoad(AdRequest.ErrorCodeNoFill));
		}

		public void Show()
		{
		}
	}
}
