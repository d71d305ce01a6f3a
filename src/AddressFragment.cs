/*
 * Lets the user pick a place inside a LocationTabsFragment, either from a tab showing the device's
 * current address or from a tab with an autocomplete place box. OnResume hooks the handlers, fills
 * the box from a contact handed over by the parent, and starts a loop that keeps trying to
 * reverse-geocode the current location until it finds a place or the fragment pauses. OnPause
 * clears _fragmentRunning and _currentPlace, which ends that loop, and unhooks each handler
 * OnResume added. A choice from either tab goes up through LocationTabsFragment.PlaceSelected.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Xamarin.ActionbarSherlockBinding.App;
using System.Threading.Tasks;
using Android.Locations;
using System;
using Android.Views.InputMethods;
using Android.Gms.Maps.Model;
using Android.Runtime;

namespace GallaZa
{
    public class AddressFragment : SherlockFragment
    {
        private TabHost _tabHost;
        /// <summary>
        /// Current address from reverse geocoding; it stays null until the loop resolves one and is
        /// reset on pause, so each resume starts a fresh lookup.
        /// </summary>
        private Place _currentPlace;
        /// <summary>
        /// True between OnResume and OnPause; the polling loop checks it on every pass.
        /// </summary>
        private bool _fragmentRunning;

        /// <summary>
        /// These tags name the tab specs and are also what TabChangedHandler compares e.TabId
        /// against.
        /// </summary>
        private static readonly string CurrentName = "current";
        private static readonly string FindName = "find";

        private LocationTabsFragment LocationTabsFragment { get { return this.ParentFragment as LocationTabsFragment; } }
        /// <summary>
        /// Looked up from View on every access, so it only works after OnCreateView and while the
        /// view exists.
        /// </summary>
        private AutoPlacesTextView AutoPlacesTextView { get { return this.View.FindViewById<AutoPlacesTextView> (Resource.Id.addressEditText); } }
        private Button CurrentLocationButton { get { return this.View.FindViewById<Button> (Resource.Id.currentLocationButton); } }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // The layout root must be a TabHost, and Setup has to run before AddTab when tab
            // content is given as a view id.
            _tabHost = inflater.Inflate (Resource.Layout.FindAddress, container, false) as TabHost;
            _tabHost.Setup ();

            _tabHost.AddTab(_tabHost.NewTabSpec(CurrentName)
                .SetIndicator("Current Address", Resources.GetDrawable (Resource.Drawable.ic_action_location))
                .SetContent(Resource.Id.currentAddressTab));

            _tabHost.AddTab(_tabHost.NewTabSpec(FindName)
                .SetIndicator("Find Address", Resources.GetDrawable (Resource.Drawable.ic_action_place))
                .SetContent(Resource.Id.findAddressTab));

            return _tabHost;
        }

        public override void OnResume()
        {
            base.OnResume();

            _fragmentRunning = true;

            var autoPlaces = this.AutoPlacesTextView;

            autoPlaces.SelectedPlaceChanged += SelectedPlaceChangedHandler;

            var currentLocationButton = this.CurrentLocationButton;
            currentLocationButton.Click += CurrentLocationClickHandler;
            SetLocationButtonEnabled ();

			// Reading SelectedContact clears it, so a contact fills the box only once for each
			// ContactSelected call.
			var contact = LocationTabsFragment.SelectedContact;
            if (contact != null)
                autoPlaces.Text = contact.Item2;

            // Hooking TabChanged before the switch lets a change to the find tab focus the box and
            // show the keyboard.
            _tabHost.TabChanged += TabChangedHandler;
            _tabHost.SetCurrentTabByTag (FindName);
        }

        private void TabChangedHandler (object sender, TabHost.TabChangeEventArgs e)
        {
            if (e.TabId == FindName)
            {
                var autoPlaces = this.AutoPlacesTextView;
                autoPlaces.RequestFocus ();
                Activity.GetInputMethodManager ().ShowSoftInput (autoPlaces, ShowFlags.Implicit);
            }
            else
            {
                HideKeyboard ();
            }
        }

        /// <summary>
        /// Polls until a current place is known: it gets a location once and caches it, then
        /// retries the reverse geocoding every five seconds. Once a place is found, it shows the
        /// place's description and coordinates and enables the button.
        /// </summary>
        private async void SetLocationButtonEnabled ()
        {
            var currentLocationButton = this.CurrentLocationButton;
            var currentAddressItem = this.View.FindViewById<TwoLineListItem> (Resource.Id.currentAddressItem);
            var activity = this.Activity;

            var resolver = new PlacesResolver (activity);

			Tuple<LatLng, double> location = null;
            while (_fragmentRunning && _currentPlace == null && activity != null)
            {
                try
                {
                    currentAddressItem.Text1.Text = string.Empty;
                    currentAddressItem.Text2.Text = string.Empty;

                    // Once a location is obtained it is kept, so later passes only retry the
                    // geocoding.
                    if (location == null)
                        location = await activity.GetLastKnownOrCurrentLocation ();

					if (location != null)
					{
						_currentPlace = await resolver.ReverseGeocode (location.Item1, true);
					}

					if (_currentPlace != null)
					{
						if (currentAddressItem != null)
						{
							currentAddressItem.Text1.Text = _currentPlace.Description;
							// Location is a task, so the coordinates may still be resolving after
							// the description is known.
							var currentLatLong = await _currentPlace.Location;
							currentAddressItem.Text2.Text = currentLatLong.ToDescription ();
						}

						currentLocationButton.Text = activity.Resources.GetString (Resource.String.current_location);
						currentLocationButton.Enabled = true;
					}
					else
					{
						// Without this wait the loop would retry the lookup with no pause.
						await Task.Delay (5000);
					}
                }
                catch (Exception)
                {
                    // Any exception ends the loop quietly, leaving the button as it was.
                    return;
                }
            }
        }

        /// <summary>
        /// Clicks before a place is resolved do nothing.
        /// </summary>
        private async void CurrentLocationClickHandler (object sender, EventArgs e)
        {
            if (_currentPlace != null)
                await this.LocationTabsFragment.PlaceSelected (_currentPlace);
        }

        public override void OnPause()
        {
            base.OnPause();

            _fragmentRunning = false;
            // Clearing this lets the next OnResume run the lookup again, and it stops a paused
            // fragment from handing on a stale place.
            _currentPlace = null;

            var currentLocationButton = this.CurrentLocationButton;
            currentLocationButton.Enabled = false;
            currentLocationButton.Click -= CurrentLocationClickHandler;

            this.AutoPlacesTextView.SelectedPlaceChanged -= SelectedPlaceChangedHandler;
            _tabHost.TabChanged -= TabChangedHandler;

            HideKeyboard ();
        }

        private void HideKeyboard ()
        {
            // Uses the place box's window token, so the keyboard is hidden whichever tab is
            // showing.
            Activity.GetInputMethodManager ().HideSoftInputFromWindow (this.AutoPlacesTextView.WindowToken, HideSoftInputFlags.None);
        }

        private async void SelectedPlaceChangedHandler (object sender, EventArgs e)
        {
            // PlaceSelected ignores a null place, so clearing the selection passes nothing up.
            await this.LocationTabsFragment.PlaceSelected (this.AutoPlacesTextView.SelectedPlace);
        }
    }
}
