/*
 * Checks through the Amazon IAP v2 API whether the SKU given to the constructor is owned, and
 * reports the answer by raising IsProVerified. Verify and Buy each register a callback and then
 * start an asynchronous store request. The callback then compares the store's result with Sku.
 * Restore simply runs Verify.
 */
using System;
using Ralsavik.Core;
using com.amazon.device.iap.cpt;
using Android.Content;

namespace Ralsavik.Droid
{
	public class AmazonProEditionService : IProEditionService
	{
		public event EventHandler<ProEventArgs> IsProVerified;
		string Sku { get; }

		public AmazonProEditionService(string sku)
		{
			Sku = sku;
		}

		public string Price
		{
			get { return ""; }
		}

        // Restoring asks the store for the purchases again.
        public void Restore()
        {
            Verify();
        }

		public void Verify()
		{
			// Removing before adding means repeated calls don't stack a second copy of the
			// handler, so each response raises the event once.
			AmazonIapV2Impl.Instance.RemoveGetPurchaseUpdatesResponseListener(OnPurchaseUpdates);
			AmazonIapV2Impl.Instance.AddGetPurchaseUpdatesResponseListener(OnPurchaseUpdates);
			AmazonIapV2Impl.Instance.GetPurchaseUpdates(new ResetInput (){ Reset = true });
		}

		void OnPurchaseUpdates(GetPurchaseUpdatesResponse args)
		{
			// A failed query raises no event at all, so listeners receive nothing rather than
			// false.
			if (args.Status != "SUCCESSFUL")
				return;

			var bought = false;
			foreach (var receipt in args.Receipts)
			{
				if (receipt.Sku == Sku)
				{
					bought = true;
					break;
				}
			}

			if (IsProVerified != null)
				IsProVerified(this, new ProEventArgs(bought));
		}

		public void Buy()
		{
			AmazonIapV2Impl.Instance.RemovePurchaseResponseListener(OnPurchase);
			AmazonIapV2Impl.Instance.AddPurchaseResponseListener(OnPurchase);
			AmazonIapV2Impl.Instance.Purchase (new SkuInput (){ Sku = Sku });
		}

		void OnPurchase(PurchaseResponse args)
		{
			// A purchase that already exists also counts as owned.
			var bought = args.Status == "SUCCESSFUL" || args.Status == "ALREADY_PURCHASED";
			if (IsProVerified != null)
				IsProVerified(this, new ProEventArgs (bought));
		}
	}
}
