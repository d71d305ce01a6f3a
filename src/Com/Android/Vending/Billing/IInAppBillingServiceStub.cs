using Android.OS;

namespace Com.Android.Vending.Billing
{
	/// <summary>
	/// The glue that Android's AIDL tool makes for IInAppBillingService.
	/// </summary>
	public abstract class IInAppBillingServiceStub
	{
		const string Descriptor = "com.android.vending.billing.IInAppBillingService";

		public static IInAppBillingService AsInterface (IBinder binder)
		{
			return binder == null ? null : binder.QueryLocalInterface (Descriptor) as IInAppBillingService;
		}
	}
}
