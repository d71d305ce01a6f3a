/*
 * Extension helpers for the Android UI: typed fragment lookups, a deduplicating alert dialog,
 * device location lookup, and formatting of coordinates and contact addresses. Location requests
 * go through GetLastKnownOrCurrentLocation. It first tries the cached fixes of enabled providers
 * and falls back to an asynchronous Geolocator fix only when none is accurate enough. Both paths
 * yield a Task holding a coordinate and accuracy pair, where null means no location. ToAddress
 * builds one line by passing each address part through AddAddressElement on a single shared
 * StringBuilder.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Support.V4.App;
using global::Xamarin.Contacts;
using global::Xamarin.Geolocation;
using Fragment = Android.Support.V4.App.Fragment;

namespace GallaZa
{
    public static partial class Extensions
    {
        /// <summary>
        /// Tag under which ShowAlert registers its dialog in the child fragment manager, so a later
        /// call can find one that is already showing.
        /// </summary>
        static readonly string AlertFragmentName = "alertFragment";

        /// <summary>
        /// The as cast yields null both when no fragment carries the tag and when the fragment
        /// found is not a TFragment.
        /// </summary>
        public static TFragment FindFragmentByTag<TFragment>(this Fragment fragment, string tag) where TFragment : Fragment
        {
            return fragment.FragmentManager.FindFragmentByTag(tag) as TFragment; 
        }

        public static TFragment FindChildFragmentByTag<TFragment>(this Fragment fragment, string tag) where TFragment : Fragment
        {
            return fragment.ChildFragmentManager.FindFragmentByTag(tag) as TFragment; 
        }

        public static void ShowAlert(this Fragment fragment, string title, string message, Action confirm = null)
        {
            var currentFragment = fragment.FindChildFragmentByTag<AlertFragment>(AlertFragmentName);

            // A new dialog is shown when none is registered under the tag, or when the title or
            // message held by AlertFragment differ from the requested ones; repeating an identical
            // alert while one exists does nothing.
            if (currentFragment == null || AlertFragment.Title != title || AlertFragment.Message != message)
                new AlertFragment(title, message, confirm).Show(fragment.ChildFragmentManager, AlertFragmentName);
        }

        public static Android.Views.InputMethods.InputMethodManager GetInputMethodManager(this Activity activity)
        {
            return activity.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
        }

        public static TFragment FindFragmentById<TFragment>(this FragmentActivity activity, int id) where TFragment : Fragment
        {
            return activity.SupportFragmentManager.FindFragmentById(id) as TFragment; 
        }

        /// <summary>
        /// Returns null when no enabled provider has a cached fix with reported accuracy within 250
        /// metres; otherwise the fix with the smallest accuracy radius wins, e.g. GPS at 30 and
        /// network at 120 gives the GPS point paired with 30.
        /// </summary>
        public static Tuple<LatLng, double> GetLastKnownLocation(this Activity activity)
        {
            var locManager = activity.GetSystemService(Context.LocationService) as Android.Locations.LocationManager;

            // Passing true to GetProviders keeps only enabled providers; each provider's cached
            // fix may still be null, which the filter below drops.
            var allLocations = locManager.GetProviders(true).Select(p => locManager.GetLastKnownLocation(p));

            var bestLocation = allLocations.Where(l => l != null && l.HasAccuracy && l.Accuracy <= 250).OrderBy(l => l.Accuracy).FirstOrDefault();

            return bestLocation == null ? null : new Tuple<LatLng, double>(new LatLng(bestLocation.Latitude, bestLocation.Longitude), bestLocation.Accuracy);
        }

        public static Task<Tuple<LatLng, double>> GetLastKnownOrCurrentLocation(this Activity activity)
        {
            Tuple<LatLng, double> lastKnownLocation = activity.GetLastKnownLocation();

            // Without a usable cached fix this asks for a current one with a 10000 ms timeout; the
            // cached result is wrapped in a completed task so both branches return the same Task
            // type.
            return lastKnownLocation == null ? activity.GetCurrentLocation(10000) : lastKnownLocation.ToCompletedTask();
        }

        /// <summary>
        /// Resolves to null when geolocation is disabled, when the locator returns no position, or
        /// when the request ends in a TaskCanceledException; any other exception reaches the
        /// awaiting caller.
        /// </summary>
        private static async Task<Tuple<LatLng, double>> GetCurrentLocation(this Activity activity, int timeoutMs)
        {
            Tuple<LatLng, double> result = null;
            
            var locator = new Geolocator(activity);

            if (locator.IsGeolocationEnabled) try
            {
                var position = await locator.GetPositionAsync(timeoutMs);
                
                if (position != null) 
                {
                    result = new Tuple<LatLng, double>(new LatLng(position.Latitude, position.Longitude), position.Accuracy);
                }
            }
            catch (TaskCanceledException) { }
            

            return result;
        }

        public static string ToDescription(this LatLng location)
        {
            lock (location)
            {
                return string.Format("Latitude: {0}, Longitude: {1}", location.Latitude, location.Longitude);
            }
        }

        /// <summary>
        /// Wraps a value in an already completed task, so synchronous results can stand where a
        /// Task is expected, as in GetLastKnownOrCurrentLocation and Place.Location.
        /// </summary>
        public static Task<T> ToCompletedTask<T>(this T value)
        {
            TaskCompletionSource<T> tcs = new TaskCompletionSource<T>();

            tcs.SetResult(value);

            return tcs.Task;
        }

        public static string ToAddress(this Address address)
        {
            StringBuilder sb = new StringBuilder();

            sb.AddAddressElement(address.StreetAddress);
            sb.AddAddressElement(address.City);
            sb.AddAddressElement(address.Region);
            sb.AddAddressElement(address.PostalCode);
            sb.AddAddressElement(address.Country);

            return sb.ToString();
        }

        /// <summary>
        /// Adds ", " before the element only when the builder already has text and the element is
        /// non-empty; null becomes empty and newlines become spaces, e.g. street "1 Main St", city
        /// null, region "CA" gives "1 Main St, CA".
        /// </summary>
        public static void AddAddressElement(this StringBuilder sb, string element)
        {
            sb.AppendFormat("{0}{1}", (sb.Length > 0 && !string.IsNullOrEmpty(element) ? ", " : string.Empty), element == null ? string.Empty : element.Replace(System.Environment.NewLine, " "));
        }

        /// <summary>
        /// Prefers the first Home address, else the first address of any type; null when the
        /// contact has no addresses.
        /// </summary>
        public static Address GetPreferredPhysicalAddress(this Contact contact)
        {
            return contact.Addresses.FirstOrDefault(a => a.Type == AddressType.Home) ?? contact.Addresses.FirstOrDefault();
        }

        /// <summary>
        /// Parses the part of productId before the first dot as an integer, e.g. "12.basic" gives
        /// 12 and "7" gives 7; Convert.ToInt32 throws FormatException when that part is not
        /// numeric.
        /// </summary>
        public static int Locations(this ProductBase product)
        {
            return Convert.ToInt32(product.productId.Split(new [] { '.' }).FirstOrDefault());
        }
    }
}
