// Stand-in for the Amazon In-App Purchasing v2 plugin (AmazonIapV2Impl and its inputs/responses): no purchases; every purchase fails.
using System;
using System.Collections.Generic;
using Android.OS;

namespace com.amazon.device.iap.cpt
{
	public delegate void GetPurchaseUpdatesResponseDelegate(GetPurchaseUpdatesResponse response);

	public delegate void PurchaseResponseDelegate(PurchaseResponse response);

	public class ResetInput
	{
		public bool Reset { get; set; }
	}

	public class SkuInput
	{
		public string Sku { get; set; }
	}

	public class RequestOutput
	{
		public string RequestId { get; set; }
	}

	public class PurchaseReceipt
	{
		public string Sku { get; set; }
	}

	public class GetPurchaseUpdatesResponse
	{
		public string Status { get; set; }
		public List<PurchaseReceipt> Receipts { get; set; }
	}

	public class PurchaseResponse
	{
		public string Status { get; set; }
	}

	public interface IAmazonIapV2
	{
		RequestOutput GetPurchaseUpdates(ResetInput resetInput);
		RequestOutput Purchase(SkuInput skuInput);
		void AddGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesResponseDelegate responseDelegate);
		void RemoveGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesResponseDelegate responseDelegate);
		void AddPurchaseResponseListener(PurchaseResponseDelegate responseDelegate);
		void RemovePurchaseResponseListener(PurchaseResponseDelegate responseDelegate);
	}

	// Requests answer through the listeners (posted): purchase updates SUCCESSFUL with no receipts, purchases FAILED.
	public abstract class AmazonIapV2Impl : IAmazonIapV2
	{
		public static IAmazonIapV2 Instance { get; } = new Store();

		public abstract RequestOutput GetPurchaseUpdates(ResetInput resetInput);
		public abstract RequestOutput Purchase(SkuInput skuInput);
		public abstract void AddGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesResponseDelegate responseDelegate);
		public abstract void RemoveGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesResponseDelegate responseDelegate);
		public abstract void AddPurchaseResponseListener(PurchaseResponseDelegate responseDelegate);
		public abstract void RemovePurchaseResponseListener(PurchaseResponseDelegate responseDelegate);

		sealed class Store : AmazonIapV2Impl
		{
			GetPurchaseUpdatesResponseDelegate _updates;
			PurchaseResponseDelegate _purchases;

			public override RequestOutput GetPurchaseUpdates(ResetInput resetInput) => Answer(() =>
				_updates?.Invoke(new GetPurchaseUpdatesResponse { Status = "SUCCESSFUL", Receipts = new List<PurchaseReceipt>() }));

			/// <summary>
			/// skuInput is ignored here, so every SKU gets the same FAILED response, whereas the
			/// Amazon service answers for the item requested. resetInput is likewise unused by
			/// GetPurchaseUpdates.
			/// </summary>
			public override RequestOutput Purchase(SkuInput skuInput) => Answer(() => _purchases?.Invoke(new PurchaseResponse { Status = "FAILED" }));

			public override void AddGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesResponseDelegate responseDelegate) => _updates += responseDelegate;

			public override void RemoveGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesResponseDelegate responseDelegate) => _updates -= responseDelegate;

			public override void AddPurchaseResponseListener(PurchaseResponseDelegate responseDelegate) => _purchases += responseDelegate;

			public override void RemovePurchaseResponseListener(PurchaseResponseDelegate responseDelegate) => _purchases -= responseDelegate;

			static RequestOutput Answer(Action respond)
			{
				new Handler().Post(respond);
				return new RequestOutput { RequestId = Guid.NewGuid().ToString() };
			}
		}
	}
}
