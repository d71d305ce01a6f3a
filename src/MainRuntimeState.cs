/*
 * Adds the main screen's places, selected index, locations mode, and billing service, product list
 * and connection to the retained results state, so all of them carry over activity recreation as
 * one object.
 */
using System.Collections.Generic;
using Android.Content;
using Com.Android.Vending.Billing;

namespace GallaZa
{
    public class MainRuntimeState : ResultsRuntimeState
    {
        public IEnumerable<Place> Places { get; set; }
        public int SelectedIndex { get; set; }
        public LocationsMode LocationsMode { get; set; }
        public IInAppBillingService InAppBillingService { get; set; }
        public IEnumerable<ProductInfo> ProductList { get; set; }
        public IServiceConnection OriginalConnection { get; set; }
    }
}
