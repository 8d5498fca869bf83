// Stand-in for the Xamarin.InAppBilling component (Google Play billing): connects, lists products, never takes a payment.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace Xamarin.InAppBilling
{
	public static class ItemType
	{
		public const string Product = "inapp";
	}

	public class Product
	{
		public string ProductId { get; set; }
	}

	public class Purchase
	{
		public string ProductId { get; set; }
	}

	// Test-only: the store's record of what this device's account has bought. Nothing else ever adds to it;
	// only tests may call these.
	public static class InAppBillingStandIn
	{
		static readonly List<(string Id, string Type)> Bought = new List<(string, string)>();

		// Callable only from tests: records a purchase of productId, as if the account had paid for it.
		public static void RecordPurchaseForTest(string productId, string itemType = ItemType.Product)
		{
			lock (Bought)
				Bought.Add((productId, itemType));
		}

		// Callable only from tests: forgets every recorded purchase.
		public static void ClearPurchasesForTest()
		{
			lock (Bought)
				Bought.Clear();
		}

		internal static IList<Purchase> Of(string itemType)
		{
			lock (Bought)
				return Bought.Where(b => b.Type == itemType).Select(b => new Purchase { ProductId = b.Id }).ToList();
		}
	}

	// The billing service binding: Connect always succeeds (OnConnected posted). The public key is ignored.
	public class InAppBillingServiceConnection : Java.Lang.Object
	{
		readonly Activity _activity;
		bool _connecting;

		public delegate void OnConnectedDelegate();

		public event OnConnectedDelegate OnConnected;

		public InAppBillingServiceConnection(Activity activity, string publicKey)
		{
			_activity = activity;
		}

		public bool Connected { get; private set; }

		public InAppBillingHandler BillingHandler { get; private set; }

		public void Connect()
		{
			if (_connecting || Connected)
				return;
			_connecting = true;
			new Handler().Post(() =>
			{
				if (!_connecting)
					return;
				_connecting = false;
				Connected = true;
				BillingHandler = new InAppBillingHandler(_activity);
				OnConnected?.Invoke();
			});
		}

		public void Disconnect()
		{
			_connecting = false;
			Connected = false;
		}
	}

	public class InAppBillingHandler : Java.Lang.Object
	{
		public const int PurchaseRequestCode = 1001;
		readonly Activity _activity;

		internal InAppBillingHandler(Activity activity)
		{
			_activity = activity;
		}

		// Only what a test recorded through InAppBillingStandIn.
		public IList<Purchase> GetPurchases(string itemType) => InAppBillingStandIn.Of(itemType);

		// The store lists every product asked for.
		public Task<IList<Product>> QueryInventoryAsync(IList<string> skuList, string itemType) =>
			Task.FromResult<IList<Product>>(skuList.Select(id => new Product { ProductId = id }).ToList());

		// Starts the purchase screen for result PurchaseRequestCode; it closes at once as cancelled by the user, so
		// the activity's OnActivityResult gets (PurchaseRequestCode, Result.Canceled, RESPONSE_CODE 1). Nothing is bought.
		public void BuyProduct(Product product) => _activity.StartActivityForResult(new Intent(_activity, typeof(PurchaseActivity)), PurchaseRequestCode);

		// A purchase result carries no purchase here, so nothing is recorded.
		public void HandleActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}
	}

	sealed class PurchaseActivity : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetResult(Result.Canceled, new Intent().PutExtra("RESPONSE_CODE", 1));
			Finish();
		}
	}
}

namespace Xamarin.InAppBilling.Utilities
{
	public static class Security
	{
		// The stand-in's connection takes no key, so the pieces are not joined: Unify returns an empty string.
		public static string Unify(string[] element, int[] segmentOrder) => "";
	}
}
