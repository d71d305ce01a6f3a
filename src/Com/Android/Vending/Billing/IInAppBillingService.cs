/*
 * Declares a Java-bound billing service interface in which each method is tied by its Register
 * attribute to a Java method of the same name. Every call takes an API version and a package name
 * plus call-specific strings or a Bundle, and it returns an int or a Bundle.
 */
using System;
using System.Runtime;
using Android.OS;
using Android.Runtime;

namespace Com.Android.Vending.Billing
{
	/// <summary>
	/// DoNotGenerateAcw set to true stops a Java callable wrapper from being generated, because
	/// this type binds an existing Java interface.
	/// </summary>
	[Register ("com/android/vending/billing/IInAppBillingService", DoNotGenerateAcw=true)]
	public interface IInAppBillingService : IInterface, IJavaObject, IDisposable {
		/// <summary>
		/// Each Register string holds the JNI signature and the invoker handler in the GallaZa
		/// assembly; both must match exactly or the call cannot be bound.
		/// </summary>
		[Register ("isBillingSupported", "(ILjava/lang/String;Ljava/lang/String;)I:GetIsBillingSupported_ILjava_lang_String_Ljava_lang_String_Handler:Com.Android.Vending.Billing.IInAppBillingServiceInvoker, GallaZa")]
		int IsBillingSupported (int apiVersion, string packageName, string type);

		[Register ("getSkuDetails", "(ILjava/lang/String;Ljava/lang/String;Landroid/os/Bundle;)Landroid/os/Bundle;:GetGetSkuDetails_ILjava_lang_String_Ljava_lang_String_Landroid_os_Bundle_Handler:Com.Android.Vending.Billing.IInAppBillingServiceInvoker, GallaZa")]
		Bundle GetSkuDetails (int apiVersion, string packageName, string type, Bundle skusBundle);

		/// <summary>
		/// Any change to these C# parameters needs the same change in the descriptor and in the
		/// handler name, which spells out the same types.
		/// </summary>
		[Register ("getBuyIntent", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Landroid/os/Bundle;:GetGetBuyIntent_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Android.Vending.Billing.IInAppBillingServiceInvoker, GallaZa")]
		Bundle GetBuyIntent (int apiVersion, string packageName, string sku, string type, string developerPayload);

		[Register ("getPurchases", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;)Landroid/os/Bundle;:GetGetPurchases_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Android.Vending.Billing.IInAppBillingServiceInvoker, GallaZa")]
		Bundle GetPurchases (int apiVersion, string packageName, string type, string continuationToken);

		[Register ("consumePurchase", "(ILjava/lang/String;Ljava/lang/String;)I:GetConsumePurchase_ILjava_lang_String_Ljava_lang_String_Handler:Com.Android.Vending.Billing.IInAppBillingServiceInvoker, GallaZa")]
		int ConsumePurchase (int apiVersion, string packageName, string purchaseToken);

	}
}
