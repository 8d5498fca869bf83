/*
 * Each call builds a new interstitial on the current top activity. It attaches a listener and only
 * then starts the load. The ad is shown later, from the listener, and only if loading succeeds.
 */
using Android.Gms.Ads;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using RBT.Core;

namespace RBT.Droid
{
    /// <summary>
    /// Shows an AdMob interstitial once it has loaded.
    /// </summary>
    public class AdNetwork : IAdNetwork
    {
        public void ShowInterstitial()
        {
            var ad = new InterstitialAd(Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity);
            ad.AdUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
            // The listener is set before LoadAd so that it is in place when loading completes.
            ad.AdListener = new ShowWhenLoaded(ad);
            ad.LoadAd(new AdRequest.Builder().Build());
        }

        class ShowWhenLoaded : AdListener
        {
            readonly InterstitialAd _ad;

            public ShowWhenLoaded(InterstitialAd ad)
            {
                _ad = ad;
            }

            public override void OnAdLoaded()
            {
                // The ads library calls this once the request is filled. A failed load never
                // reaches it, so nothing is shown in that case.
                _ad.Show();
            }
        }
    }
}
