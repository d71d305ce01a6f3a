// Stand-in for Google Play's in-app billing service (version 3), bound with the action
// com.android.vending.billing.InAppBillingService.BIND. Its purchase screen answers unpaid: only a test's own call
// (PayNextPurchase, Own) makes a purchase paid; no start, setting, command or file of the device does.
using System;
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Com.Android.Vending.Billing;
using Newtonsoft.Json;

namespace Device
{
	/// <summary>
	/// Unlike Google Play, the purchase screen here answers unpaid unless PayNextPurchase was
	/// called, and purchases are kept in memory only, with no signature.
	/// </summary>
	public class PlayStore : Binder, IInAppBillingService
	{
		public const string Action = "com.android.vending.billing.InAppBillingService.BIND";
		const int Ok = 0, UserCanceled = 1, BillingUnavailable = 3, ItemUnavailable = 4, ItemAlreadyOwned = 7, ItemNotOwned = 8;

		static readonly Dictionary<string, string> Catalogue = new Dictionary<string, string>
		{
			{ "20.locations", "$0.99" }, { "50.locations", "$1.99" }, { "150.locations", "$4.99" },
			{ "350.locations", "$9.99" }, { "1000.locations", "$19.99" }, { "5000.locations", "$69.99" },
		};

		readonly Phone _phone;
		readonly List<Dictionary<string, object>> _owned = new List<Dictionary<string, object>>();
		bool _payNext;
		int _orders;

		PlayStore(Phone phone)
		{
			_phone = phone;
			AttachInterface(this, "com.android.vending.billing.IInAppBillingService");
		}

		public static PlayStore Install(Phone phone)
		{
			var store = new PlayStore(phone);
			phone.RegisterService(Action, () => store);
			return store;
		}

		/// <summary>For a test only: the next purchase made on the purchase screen is paid.</summary>
		public void PayNextPurchase() => _payNext = true;

		/// <summary>For a test only: a purchase the user owns and the app has not consumed yet.</summary>
		public void Own(string sku, string packageName) => _owned.Add(Purchase(sku, packageName, ""));

		public IBinder AsBinder() => this;

		public int IsBillingSupported(int apiVersion, string packageName, string type) => apiVersion == 3 && type == "inapp" ? Ok : BillingUnavailable;

		public Bundle GetSkuDetails(int apiVersion, string packageName, string type, Bundle skusBundle)
		{
			// Each detail carries only productId, type, price, title and description, while Google
			// Play also gives fields such as price_amount_micros and price_currency_code.
			var details = skusBundle.GetStringArrayList("ITEM_ID_LIST").Where(Catalogue.ContainsKey).Select(sku => JsonConvert.SerializeObject(new
			{
				productId = sku,
				type,
				price = Catalogue[sku],
				title = sku.Split('.')[0] + " locations",
				description = "A pack of " + sku.Split('.')[0] + " locations",
			}));
			return Answer(Ok, b => b.PutStringArrayList("DETAILS_LIST", details.ToList()));
		}

		/// <summary>
		/// Only INAPP_PURCHASE_DATA_LIST is filled, and continuationToken is ignored; Google Play
		/// also returns INAPP_PURCHASE_ITEM_LIST and INAPP_DATA_SIGNATURE_LIST.
		/// </summary>
		public Bundle GetPurchases(int apiVersion, string packageName, string type, string continuationToken) =>
			Answer(Ok, b => b.PutStringArrayList("INAPP_PURCHASE_DATA_LIST", _owned.Where(p => (string)p["packageName"] == packageName).Select(p => JsonConvert.SerializeObject(p)).ToList()));

		public Bundle GetBuyIntent(int apiVersion, string packageName, string sku, string type, string developerPayload)
		{
			if (!Catalogue.ContainsKey(sku)) return Answer(ItemUnavailable, b => { });
			if (_owned.Any(p => (string)p["productId"] == sku)) return Answer(ItemAlreadyOwned, b => { });
			var sender = new IntentSender(() => Buy(sku, packageName, developerPayload));
			return Answer(Ok, b => b.PutParcelable("BUY_INTENT", new PendingIntent(sender)));
		}

		public int ConsumePurchase(int apiVersion, string packageName, string purchaseToken) =>
			_owned.RemoveAll(p => (string)p["purchaseToken"] == purchaseToken) > 0 ? Ok : ItemNotOwned;

		/// <summary>The purchase screen: unpaid unless a test asked for the next purchase to be paid.</summary>
		Tuple<Result, Intent> Buy(string sku, string packageName, string developerPayload)
		{
			var data = new Intent();
			if (!_payNext)
			{
				_phone.Log("[Play Store: the purchase of " + sku + " was not paid; cancelled]");
				data.PutExtra("RESPONSE_CODE", UserCanceled);
				return Tuple.Create(Result.Canceled, data);
			}
			_payNext = false;
			var purchase = Purchase(sku, packageName, developerPayload);
			_owned.Add(purchase);
			_phone.Log("[Play Store: " + sku + " purchased]");
			data.PutExtra("RESPONSE_CODE", Ok);
			// No INAPP_DATA_SIGNATURE extra is put, unlike Google Play, which signs the purchase
			// data it returns.
			data.PutExtra("INAPP_PURCHASE_DATA", JsonConvert.SerializeObject(purchase));
			return Tuple.Create(Result.Ok, data);
		}

		Dictionary<string, object> Purchase(string sku, string packageName, string developerPayload)
		{
			var order = ++_orders;
			return new Dictionary<string, object>
			{
				{ "orderId", "GPA.standin-" + order }, { "packageName", packageName }, { "productId", sku },
				{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }, { "purchaseState", 0 },
				{ "developerPayload", developerPayload ?? "" }, { "purchaseToken", "token-" + order + "-" + sku },
			};
		}

		static Bundle Answer(int code, Action<Bundle> fill)
		{
			var bundle = new Bundle();
			bundle.PutInt("RESPONSE_CODE", code);
			fill(bundle);
			return bundle;
		}
	}
}
