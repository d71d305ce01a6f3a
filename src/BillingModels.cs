/*
 * Plain models that Newtonsoft.Json fills from the billing service's JSON strings: ProductInfo
 * from SKU details and PurchaseData from purchase records, both sharing productId through
 * ProductBase. The lowercase property names match the JSON field names directly.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace GallaZa
{
    public class ProductInfo : ProductBase
    {
        public string type { get; set; }

        public string price { get; set; }

        public string title { get; set; }

        public string description { get; set; }
    }

    public class PurchaseData : ProductBase
    {
        public string orderId { get; set; }

        public string packageName { get; set; }

        public string purchaseTime { get; set; }

        public string purchaseState { get; set; }

        public string developerPayload { get; set; }

        public string purchaseToken { get; set; }
    }

    public class ProductBase
    {
        public string productId { get; set; }
    }
}
