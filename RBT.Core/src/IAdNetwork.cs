/*
 * Contract with a single call to show an interstitial ad.
 */
using MvvmCross.Plugins.Messenger;

namespace RBT.Core
{
    public interface IAdNetwork
    {
        void ShowInterstitial();
    }
}
