/*
 * Checks for and buys one in-app product through Xamarin.InAppBilling, opening a billing
 * connection on demand. Verify and Buy both call Start to create the connection, subscribe a
 * handler to OnConnected and then Connect. QueryIsProEdition counts purchases of the product id,
 * disconnects and raises IsProVerified with the result. Buy's handler queries the store inventory
 * and starts the purchase of the first matching product. HandleActivityResult must receive the
 * purchase activity's result so the handler can finish the purchase before ownership is checked
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;

using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

using Ralsavik.Core;

using Xamarin.InAppBilling;
using Xamarin.InAppBilling.Utilities;

namespace Ralsavik.Droid
{
    public class GooglePlayProEditionService : IProEditionService
    {
        private InAppBillingServiceConnection _serviceConnection;

        private string _productId;
        private string[] _keys;
        /// <summary>
        /// Passed with _keys to Security.Unify when a connection is built.
        /// </summary>
        private int[] _keySections;

        public event EventHandler<ProEventArgs> IsProVerified;

        public GooglePlayProEditionService(string productId, string[] keys, int[] keySections)
        {
            _productId = productId;

            _keys = keys;
            _keySections = keySections;
        }

        public string Price => "";

        // Restoring asks the store for the purchases again.
        public void Restore()
        {
            Verify();
        }

        private void Start()
        {
            // An existing connection is reused. The connection is built only when the current top
            // activity is available.
            if (_serviceConnection != null) return;

            Activity activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            if (activity == null) return;

            _serviceConnection = new InAppBillingServiceConnection(activity, Security.Unify(_keys, _keySections));
        }

        private void Stop()
        {
            // Setting the field to null lets the next Start build a fresh connection.
            _serviceConnection.Disconnect();
            _serviceConnection = null;
        }

        public void Verify()
        {
            Start();
            // Without an activity no connection exists, and Verify returns without raising
            // IsProVerified.
            if (_serviceConnection == null) return;

            _serviceConnection.OnConnected += QueryIsProEdition;
            _serviceConnection.Connect();
        }

        private void QueryIsProEdition()
        {
            // True when at least one owned product purchase has the configured product id.
            bool isPro = _serviceConnection.BillingHandler.GetPurchases(ItemType.Product).Count(purchase => purchase.ProductId == _productId) > 0;

            Stop();

            IsProVerified?.Invoke(this, new ProEventArgs(isPro));
        }

        public void Buy()
        {
            Start();
            _serviceConnection.OnConnected += BuyProEdition;
            _serviceConnection.Connect();
        }

        private void BuyProEdition()
        {
#pragma warning disable CS4014
            // The task is started without awaiting, so the connection callback returns at once.
            InternalBuyProEdition().Forget();
#pragma warning restore CS4014

        }
        private async System.Threading.Tasks.Task InternalBuyProEdition() {

            Xamarin.InAppBilling.InAppBillingHandler handler = _serviceConnection.BillingHandler;
            var ids = new List<string> { _productId };

            var productList = await handler.QueryInventoryAsync(ids, ItemType.Product);

            IList<Product> it = productList;
            // Only the first returned product is bought; an empty inventory result buys nothing.
            Product product = it.Count > 0 ? it[0] : null;

            if (product != null)
            {
                _serviceConnection.BillingHandler.BuyProduct(product);
            }
        }

        public void HandleActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {
            _serviceConnection.BillingHandler.HandleActivityResult(requestCode, resultCode, data);
            // Re-querying after the purchase flow updates IsProVerified and also closes the
            // connection.
            QueryIsProEdition();
        }
    }
}
