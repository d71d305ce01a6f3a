/*
 * Connects the activity to the Google Play in-app billing service, loads the product list and runs
 * the purchase and consumption of location packs. OnCreate either restores the service, product
 * list and original connection from the retained state or binds to the service. OnServiceConnected
 * then runs GetBillingProducts on a worker thread and raises OnProductListAvailable on the UI
 * thread. GetBillingProducts checks billing support, consumes outstanding owned purchases, and
 * fetches the SKU details into ProductList. PurchaseProduct launches the Play buy flow, and
 * OnActivityResult hands the returned purchase to ConsumePurchases, which records it and adds its
 * Locations() to the credits setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Com.Android.Vending.Billing;
using Newtonsoft.Json;

namespace GallaZa
{
    //// https://developer.android.com/google/play/billing/billing_reference.html

    /// <summary>
    /// This activity serves as the base for all the activities needing to interface with the Google play store for
    /// inapp purchasing and consumption.
    /// </summary>
    public class BillingActivity : DatabaseActivity, IServiceConnection
    {
        /// <summary>
        /// Keys for the Bundles and Intents exchanged with the billing service.
        /// </summary>
        static readonly string BUY_INTENT = "BUY_INTENT";
        static readonly string DETAILS_LIST = "DETAILS_LIST";
        static readonly string ITEM_ID_LIST = "ITEM_ID_LIST";
        static readonly string RESPONSE_CODE = "RESPONSE_CODE";
        static readonly string INAPP_PURCHASE_DATA = "INAPP_PURCHASE_DATA";
        static readonly string INAPP_PURCHASE_DATA_LIST = "INAPP_PURCHASE_DATA_LIST";

        /// <summary>
        /// Product type passed to every service call.
        /// </summary>
        static readonly string InApp = "inapp";
        /// <summary>
        /// Response code that every billing call is compared against to detect success.
        /// </summary>
        static readonly int RESULT_OK = 0;

        /// <summary>
        /// Set once PopulateRuntimeState has handed this instance's state to a recreated activity,
        /// so that OnDestroy leaves the binding in place for it.
        /// </summary>
        private bool _statePreserved;

        public BillingActivity()
            :base()
        {
            // A new instance owns its own connection until OnCreate replaces it with the one
            // carried over from an earlier instance.
            this.OriginalConnection = this;
        }

        public IEnumerable<ProductInfo> ProductList { get; private set; }
        /// <summary>
        /// Service Connection to Google in-app billing android service
        /// </summary>
        protected IInAppBillingService InAppBillingService { get; private set; }
        /// <summary>
        /// The activity that initiates the first connection to Google in-app billing service
        /// </summary>
        protected IServiceConnection OriginalConnection { get; private set; }

        /// <summary>
        /// If this is not our first time loading the view we retrieve the previous state and reconfigure the activity
        /// otherwise we need to connect through Android to GooglePlay in order to enable in-app billing.
        /// </summary>
        /// <param name="savedInstanceState"></param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            //// Retrieve the previous config if not null
            var state = LastCustomNonConfigurationInstance as JavaContainer<ResultsRuntimeState>;
            // Only a MainRuntimeState carries billing fields; any other retained state leaves
            // ProductList null, which leads to a fresh bind.
            if (state != null && state.Data is MainRuntimeState)
            {
                var mainState = (state.Data as MainRuntimeState);
                this.ProductList = mainState.ProductList;
                this.InAppBillingService = mainState.InAppBillingService;
                // After a restore, OriginalConnection is the earlier instance and not this one, so
                // this instance's OnDestroy never calls UnbindService.
                this.OriginalConnection = mainState.OriginalConnection;
            }

            // A restored list means the service is already bound, so listeners are notified at
            // once; otherwise notification waits for OnServiceConnected after the bind.
            if (ProductList != null)
                this.OnProductListAvailable();
            else
                this.BindService(new Intent("com.android.vending.billing.InAppBillingService.BIND"), this, Bind.AutoCreate);  
        }

        protected override void PopulateRuntimeState(ResultsRuntimeState runtimeState)
        {
            base.PopulateRuntimeState(runtimeState); 
            // Recorded so that OnDestroy skips unbinding while the state is handed to the
            // successor.
            this._statePreserved = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Unbind only when this instance made the binding and did not pass it on. For example,
            // a rotation sets _statePreserved and keeps the service, while a final close with no
            // retained state unbinds.
            if (!this._statePreserved && this == this.OriginalConnection)
                this.UnbindService(this);
        }

        /// <summary>
        /// The list of products is now available.
        /// </summary>
        protected virtual void OnProductListAvailable()
        {
            
        }

        /// <summary>
        /// Initiate the purchase process via Google Play using the provided index for the chosen product in the ProductList
        /// </summary>
        /// <param name="index">The index to the element in the ProductList that is selected.</param>
        public void PurchaseProduct(int index)
        {
            // Any failure, including a null service or a null ProductList, is absorbed, and the
            // purchase simply does not start.
            try
            {
                // ElementAtOrDefault returns null for an index outside the list, so a bad index
                // does nothing.
                var product = this.ProductList.ElementAtOrDefault(index);

                if (product != null)
                {
                    //// Ask for the intent to launch the buy process
                    Bundle buyIntentBundle = this.InAppBillingService.GetBuyIntent(
                        3,
                        this.PackageName,
                        product.productId,
                        BillingActivity.InApp,
                        null
                    );

                    //// If the result of the request was OK
                    if (buyIntentBundle.GetInt(BillingActivity.RESPONSE_CODE) == BillingActivity.RESULT_OK)
                    {
                        // The buy flow is started with the product's Locations() as its request
                        // code. OnActivityResult compares the returned purchase's Locations() with
                        // that code to tie the result to this request.
                        PendingIntent buyIntent = buyIntentBundle.GetParcelable(BillingActivity.BUY_INTENT) as PendingIntent;

                        /// And the intent is valid
                        if (buyIntent != null)
                        {
                            //// Launch the buy process via that intent
                            this.StartIntentSenderForResult(buyIntent.IntentSender, product.Locations(), new Intent(), 0, 0, 0);
                        }
                    }
                }
            }
            catch (Exception)
            {
                /// Billing must not have been initialized properly.
                /// Perhaps the user has upgraded their Google Play store? 
            }
        }

        /// <summary>
        /// Handle the response to the intent that was launched in the PurchaseProduct function.
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="resultCode"></param>
        /// <param name="data"></param>
        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // A missing RESPONSE_CODE extra defaults to RESULT_OK, so only a Result.Ok with data
            // and no error code proceeds. A purchase whose Locations() differs from requestCode is
            // ignored, and exceptions are absorbed.
            try
            {
                //// If the data is the correct result, the data is valid, and the result code was valid
                if (resultCode == Result.Ok && data != null && data.GetIntExtra(BillingActivity.RESPONSE_CODE, BillingActivity.RESULT_OK) == BillingActivity.RESULT_OK)
                {   
                    //// Read the purchase data from our data intent
                    var p = Newtonsoft.Json.JsonConvert.DeserializeObject<PurchaseData>(data.GetStringExtra(BillingActivity.INAPP_PURCHASE_DATA));

                    //// If the purchase data is valid, we need to confirm that this purchase is not just some past purchase
                    if (p != null && p.Locations() == requestCode)
                    {
                        //// Consume the purchase, stop here if an exception is thrown
                        await this.ConsumePurchases(new PurchaseData[] { p });
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Receives binding notification from Android indicating we are now connected to the Google InAppBilling Service.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="service"></param>
        public async void OnServiceConnected(ComponentName name, Android.OS.IBinder service)
        {
            //// Store the service as a IInAppBillingService
            this.InAppBillingService = IInAppBillingServiceStub.AsInterface(service);

            //// Get all all the app billing products available to us, we do this on a seperate thread as it 
            //// will probably block the gui otherwise
            await Task.Run(async () => await this.GetBillingProducts());

            //// Even if we didn't get our products due to billing not supported, fire this notification anyway so we don't
            //// wait for ever at our activity.
            this.RunOnUiThread(this.OnProductListAvailable);
        }

        /// <summary>
        /// Receives a disconnection from the InAppBilling service
        /// </summary>
        /// <param name="name"></param>
        public void OnServiceDisconnected(ComponentName name)
        {
            // ProductList is kept. Later calls to the null service throw inside the try blocks of
            // PurchaseProduct, OnActivityResult and GetBillingProducts, which absorb the error.
            this.InAppBillingService = null;
        }


        /// <summary>
        /// Allows for consumption of a list of purchases by their purchase tokens
        /// When a purchase is consumed it is made available again for purchase.
        /// This allows for multiple purchases in the application.
        /// </summary>
        /// <param name="purchases"></param>
        protected virtual async Task ConsumePurchases(IEnumerable<PurchaseData> purchases)
        {
            //// For each purchased item in the collection passed
            foreach (var purchase in purchases.Where(p => p.purchaseState == "0"))
            {
                //// Call the consume function for this purchase
                int response = InAppBillingService.ConsumePurchase(3, this.PackageName, purchase.purchaseToken);

                //// If the result was success record this purchase in the database
                if (BillingActivity.RESULT_OK == response)
                {
                    // This point is reached only for purchases whose purchaseState is "0" and only
                    // after the service reported RESULT_OK for consuming that token. Each purchase
                    // gets its own DataAccess, which is disposed after its record is handled.
                    using (var dataAccess = await new DataAccess().Initialize())
                    {
                        //// First see if we already have a purchase in the database
                        var exists = await dataAccess.Database.Table<DbPurchase>().CountAsync(p => p.Token == purchase.purchaseToken);

                        // The token check credits a purchase once even if it arrives twice, for
                        // example from both GetPurchases and OnActivityResult.
                        if (exists == 0)
                        {
                            //// If we do not then save it
                            await dataAccess.Database.InsertAsync(new DbPurchase()
                            {
                                Token = purchase.purchaseToken,
                                ProductId = purchase.productId,
                                DeveloperPayload = purchase.developerPayload,
                                PackageName = purchase.packageName,
                                OrderId = purchase.orderId,
                                PurchaseTime = purchase.purchaseTime,
                                PurchaseState = purchase.purchaseState,
                                Locations = purchase.Locations()
                            });
                            // Credits grow by the purchase's Locations(); for example, credits of
                            // 100 and a Locations() of 50 become 150.
                            await dataAccess.SetSetting(Settings.Credits, await dataAccess.CreditsSetting + purchase.Locations());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Purchases are by default not consumable. We need to consume all purchases NOT in our database 
        /// to enable them to be purchased again.
        /// </summary>
        private async Task ConsumeAllUnusedPurchases()
        {
            // Runs before the SKU fetch so that owned but unconsumed purchases can be bought
            // again; any failure leaves them as they are.
            try
            {
                //// Get all purchases associated with this application by android
                Bundle ownedItems = this.InAppBillingService.GetPurchases(
                    3,
                    this.PackageName,
                    BillingActivity.InApp,
                    null
                );

                //// If the result was ok
                if (ownedItems.GetInt(BillingActivity.RESPONSE_CODE) == BillingActivity.RESULT_OK)
                {
                    //// Get the list of purchase data from the result
                    var purchaseDataList = ownedItems.GetStringArrayList(BillingActivity.INAPP_PURCHASE_DATA_LIST)
                                                     .Select(JsonConvert.DeserializeObject<PurchaseData>)
                                                     .ToArray();

                    //// If there is greater than zero purchases
                    if (purchaseDataList.Length > 0)
                    {
                        // Every owned purchase goes through ConsumePurchases, which credits only
                        // tokens not yet in the database.
                        await this.ConsumePurchases(purchaseDataList);
                    }
                }
            }
            catch (Exception)
            {
                //// We don't really care about any exceptions here, if something errors it is probably because
                //// billing was not initialized properly.
                //// Perhaps the user has upgraded their Google Play store? 
            }
        }

        /// <summary>
        /// Retrieves the billing product list that is to be fed to the PurchaseFragment and displayed.
        /// </summary>
        /// <returns>Nothing</returns>
        private async Task GetBillingProducts()
        {
            // If billing is unsupported or any step throws, ProductList stays null, and
            // OnServiceConnected still raises OnProductListAvailable.
            try
            {
                //// Check to see if the devices play store supports billing
                if (this.InAppBillingService.IsBillingSupported(3, this.PackageName, InApp) == BillingActivity.RESULT_OK)
                {
                    //// Consume all unused purchases so that the app remains in a valid state.
                    await this.ConsumeAllUnusedPurchases();

                    //// Setup our request bundle for the product IDs for the different packs of locations.
                    Bundle skuDetails = new Bundle();
                    // The six pack SKUs whose details are requested from the store.
                    skuDetails.PutStringArrayList(BillingActivity.ITEM_ID_LIST,
                                                      new [] {
                                                          "20.locations", 
                                                          "50.locations", 
                                                          "150.locations", 
                                                          "350.locations", 
                                                          "1000.locations", 
                                                          "5000.locations"
                                                      }
                    );

                    //// Ask the inapp billing service for the bundle of details related to all our SKUs on the play store
                    skuDetails = this.InAppBillingService.GetSkuDetails(
                        3,
                        this.PackageName,
                        BillingActivity.InApp,
                        skuDetails
                    );

                    //// If the result is ok
                    if (skuDetails.GetInt(BillingActivity.RESPONSE_CODE) == BillingActivity.RESULT_OK)
                    {
                        // Sorted ascending by Locations(), so the list order, and therefore the
                        // index that PurchaseProduct receives, follows pack size.
                        var productCollection = skuDetails.GetStringArrayList(BillingActivity.DETAILS_LIST)
                                                          .Select(JsonConvert.DeserializeObject<ProductInfo>)
                                                          .OrderBy(p => p.Locations());

                        // ToArray deserialises the list once, so later enumerations and index
                        // lookups see one fixed sequence.
                        this.ProductList = productCollection.ToArray();
                    }
                }
            }
            catch (Exception)
            {
                //// Something happened while we were attempting to fetch our billing products.
                //// Possibly because we are on an older version of Android
            }
        }
    }
}
