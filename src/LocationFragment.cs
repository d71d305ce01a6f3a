/*
 * A fragment that holds the route's list of places and shows one of two child fragments in a
 * shared container: the place list, or a tab view that slides up to pick a place for one slot. The
 * list, the selected slot and the list mode live here, and child fragments and callbacks reach
 * them through the static Instance. Changes to the route are written to the database through
 * MainActivity.Database and set the Dirty setting. Before such a change, CheckOkMakingDirty may
 * ask the user to confirm. The action bar offers mode switches, bulk import, clear all, settings
 * and an expandable quick-address search that appends a place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Preferences;
using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;
using Path = System.IO.Path;
using IMenu = Xamarin.ActionbarSherlockBinding.Views.IMenu;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using MenuInflater = Xamarin.ActionbarSherlockBinding.Views.MenuInflater;
using IMenuItemOnActionExpandListener = Xamarin.ActionbarSherlockBinding.Views.IMenuItemOnActionExpandListener;

namespace GallaZa
{
    public class LocationFragment : SherlockFragment, IMenuItemOnActionExpandListener
    {
        /// <summary>
        /// Tags used to add the child fragments and to find them again through
        /// FindChildFragmentByTag.
        /// </summary>
        private static readonly string LocationsFragmentName = "locationsFragment";
        private static readonly string LocationTabsFragmentName = "locationTabsFragment";

        /// <summary>
        /// Kept when the search item expands so the selection handler can collapse it once a place
        /// is picked.
        /// </summary>
        private IMenuItem _expandedMenuItem;
        private LocationsMode _locationsMode;
        public static LocationFragment Instance { get; private set;}

        public LocationFragment()
        {
            // The latest constructed fragment becomes Instance, which the async callbacks below
            // use instead of this.
            Instance = this;
            SetHasOptionsMenu(true);
        }

        public int SelectedPlaceIndex { get; private set; }
        public string SelectedLocationsTab { get; set; }
        /// <summary>
        /// Slot 0 is kept even when it has no place: loading prepends a null there, and deleting it
        /// nulls it instead of removing it. Later slots therefore stay at the indices stored in the
        /// database.
        /// </summary>
        public IEnumerable<Place> Places { get; private set; }

        public LocationsMode LocationsMode
        {
            get { return _locationsMode; }
            // The list is refreshed and the options menu invalidated, because OnCreateOptionsMenu
            // inflates the location items only in Editing mode.
            set
            {
                _locationsMode = value;
                var fragment = LocationsFragment;
                if (fragment != null && fragment.IsAdded)
                {
                    fragment.UpdatePlaces();
                }
                var activity = Activity;
                if (activity != null)
                    activity.SupportInvalidateOptionsMenu();
            }
        }

        private MainActivity MainActivity
        {
            get { return Activity as MainActivity; }
        }

        private LocationsFragment LocationsFragment
        {
            get { return this.FindChildFragmentByTag<LocationsFragment>(LocationsFragmentName); }
        }

        private LocationTabsFragment LocationTabsFragment
        {
            get { return this.FindChildFragmentByTag<LocationTabsFragment>(LocationTabsFragmentName); }
        }

        private IEnumerable<Place> LocationsFragmentPlaces
        {
            get
            {
                var fragment = LocationsFragment;
                return fragment == null ? null : fragment.Places;
            }
        }

        /// <summary>
        /// map lists old indices in their new order, so map {0,2,1} on [d,a,b] gives [d,b,a]. An
        /// index outside the current list throws, and a repeated index repeats that place.
        /// </summary>
        public void ReIndexCurrentLocations(IEnumerable<int> map)
        {
            var places = Places.ToList();
            Places = map.Select(l => places[l]).ToArray();
            if (LocationsFragment != null)
                LocationsFragment.UpdatePlaces();
        }
		
		/// <summary>
		/// Records the target slot, then swaps the list for the tab fragment with slide animations.
		/// The back stack entry lets Back, or SetSelectedPlace with popBackStack set, bring the
		/// list back.
		/// </summary>
		public async void SlideUpLocationTabs(int selectedPlaceIndex)
        {
            await this.CheckOkMakingDirty(() =>
            {
                if (LocationFragment.Instance != null)
                {
                    LocationFragment.Instance.SelectedPlaceIndex = selectedPlaceIndex;

                    var transaction = LocationFragment.Instance.ChildFragmentManager.BeginTransaction();
                    transaction.SetCustomAnimations(Resource.Animation.animation_slide_up_bottom, Resource.Animation.animation_slide_down_top, Resource.Animation.animation_slide_up_top, Resource.Animation.animation_slide_down_bottom);
                    transaction.Replace(Resource.Id.LocationFragmentContainer, new LocationTabsFragment(), LocationTabsFragmentName);
                    transaction.AddToBackStack(null);
                    transaction.Commit();
                }
            });
        }

        public void UpdateButtonText()
        {
            var fragment = LocationsFragment;
            if (fragment != null)
                fragment.UpdateButtonText();
        }

        /// <summary>
        /// Replaces the place at SelectedPlaceIndex. Places is set before the first await, so
        /// callers see the new list as soon as the call returns.
        /// </summary>
        public async Task SetSelectedPlace(Place place, bool popBackStack)
        {
            try
            {
                // Without places, a single null slot is used, so selecting slot 0 gives [place].
                var places = Places ?? new Place[1];
                var selectedPlaceIndex = SelectedPlaceIndex;

                // With index 2 and [d,a,b,c], Take gives [d,a], then the new place x, then Skip(3)
                // gives [c], so the result is [d,a,x,c]. When the index equals the count, Skip
                // yields nothing and the place is appended.
                Places =
                    places.Take(selectedPlaceIndex)
                    .Union(new[] { place })
                    .Union(places.Skip(selectedPlaceIndex + 1));

                if (popBackStack)
                {
                    ChildFragmentManager.PopBackStack();
                }

                var database = MainActivity.Database;
                // The Dirty write starts here and is awaited together with the location store, so
                // both run while the map updates.
                var dirtyTask = database.SetSetting(Settings.Dirty, true);

                await MainActivity.ShowLocationOnMap(place, selectedPlaceIndex, true);

                var location = await place.Location;
                if (location != null)
                {
                    Task locationTask;
                    lock (location)
                        locationTask = database.StoreLocation(place.Description, location.Latitude, location.Longitude, selectedPlaceIndex);

                    await Task.WhenAll(dirtyTask, locationTask);

                    if (Instance != null && Instance.Places.Any())
                    {
                        // Null slots count as 0,0. The result holds the index of every slot other
                        // than the selected one whose coordinates exactly equal the new location.
                        var duplicates = (await Task.WhenAll(Instance.Places.Select(p => p == null ? new LatLng(0, 0).ToCompletedTask() : p.Location))).Select((l, i) => new { l, i }).Where(li => li.i != selectedPlaceIndex && li.l.Latitude == location.Latitude && li.l.Longitude == location.Longitude).Select(li => li.i).ToArray();
                        if (duplicates.Length > 0 && LocationsFragment.Instance != null)
                        {
                            // Slot 0 always passes the filter, so it keeps index 0 in the Select,
                            // which nulls it if it was a duplicate. For example, duplicates {3} on
                            // [d,a,x,x'] gives [d,a,x].
                            Instance.Places = Instance.Places.Where((p, i) => i == 0 || !duplicates.Contains(i)).Select((p, i) => i <= 0 && duplicates.Contains(i) ? null : p);
                            LocationsFragment.Instance.UpdatePlaces();
                        }
                    }

                    if (LocationsFragment.Instance != null)
                    {
                        LocationsFragment.Instance.UpdateButtonText();
                        LocationsFragment.Instance.UpdateButtonMode();
                    }
                }
            }
            catch (Exception)
            {
                // don't let things fail here
                // this info, while needed 99% of the time, isn't important enough to crash over
            }
        }

        /// <summary>
        /// Database rows are removed first, then Dirty is set and the stored indices are compacted.
        /// The local list is trimmed the same way afterwards.
        /// </summary>
        public async Task DeletePositions(IEnumerable<int> deletePositions)
        {
            var database = MainActivity.Database;

            await Task.WhenAll(deletePositions.Select(i => database.RemoveCurrentLocation(i)));
            await Task.WhenAll(database.SetSetting(Settings.Dirty, true), database.ReIndexCurrentLocations());

            var deleteDepot = deletePositions.Contains(0);
            // Deleting {0,2} from [d,a,b,c] keeps d, a and c, then nulls the first, giving
            // [null,a,c].
            Places = Places.Where((p, i) => i == 0 || !deletePositions.Contains(i)).Select((p, i) => i <= 0 && deleteDepot ? null : p).ToArray();
        }

        /// <summary>
        /// Removes stored indices 0 to placesCount - 1. placesCount is counted before the
        /// confirmation dialogs.
        /// </summary>
        private async void ClearLocations(DataAccess database, int placesCount)
        {
            if (placesCount > 0)
            {
                await Task.WhenAll(Enumerable.Range(0, placesCount).Select(i => database.RemoveCurrentLocation(i)));
            }

            // always force it
            if (Instance != null)
            {
                // Places is cleared even when nothing was stored, so the list empties either way.
                Instance.Places = null;
                if (LocationsFragment.Instance != null)
                {
                    LocationsFragment.Instance.UpdatePlaces();
                    LocationsFragment.Instance.UpdateButtonText();
                }
            }
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // Retained non-configuration state that holds a results state with a SocketIo is
            // handed to ResultsActivity through a static, and ResultsActivity is started with the
            // fromTabletLandscape extra.
            var runtimeState = Activity.LastCustomNonConfigurationInstance as JavaContainer<ResultsRuntimeState>;
            if (runtimeState != null && runtimeState.Data != null && runtimeState.Data.SocketIo != null)
            {
                ResultsActivity.FromTabletLandscapeRuntime = runtimeState.Data;

                MainActivity.StartResultsActivity(intent => intent.PutExtra("fromTabletLandscape", true));
            }
        }

        public override void OnStart()
        {
            base.OnStart();

            var runtimeState = Activity.LastCustomNonConfigurationInstance as JavaContainer<ResultsRuntimeState>;
            // Retained main state restores the list without a database read. The mode is written
            // to the field so the setter's refresh and menu invalidation are skipped.
            if (runtimeState != null && runtimeState.Data is MainRuntimeState)
            {
                var state = runtimeState.Data as MainRuntimeState;
                Places = state.Places;
                _locationsMode = state.LocationsMode;
                SelectedPlaceIndex = state.SelectedIndex;

                if (LocationsFragment != null)
                    LocationsFragment.UpdatePlaces();
            }
            else
            {
                LoadCurrents();
            }
        }

        /// <summary>
        /// The database is compacted before it is read, so CurrentIndex values start at 0 unless
        /// slot 0 was never stored.
        /// </summary>
        private async void LoadCurrents()
        {
            if (MainActivity != null)
            {
                var database = MainActivity.Database;

                await database.ReIndexCurrentLocations();

                var currentLocations = await database.CurrentLocations;
                // When there are no rows, or the first row's CurrentIndex is above 0, a null slot
                // 0 is prepended. For example, stored indices 1 and 2 give [null,p1,p2].
                var addDepot = !currentLocations.Any() || currentLocations.First().CurrentIndex > 0;

                var locations = currentLocations.Select(l => l.ToResolvedPlace().ToPlace());

                Instance.Places = addDepot ? new Place[1].Union(locations) : locations;

                if (LocationsFragment.Instance != null)
                    LocationsFragment.Instance.UpdatePlaces();
            }
        }

        /// <summary>
        /// The handler is removed so the next expand, which adds it again, leaves one subscription.
        /// Focus then goes back to the fragment's view with the keyboard hidden.
        /// </summary>
        public bool OnMenuItemActionCollapse(IMenuItem item)
        {
            var quickAddress = item.ActionView.FindViewById<AutoPlacesTextView>(Resource.Id.locationTitle);

            quickAddress.SelectedPlaceChanged -= SelectedPlaceChangedHandler;

            Activity.GetInputMethodManager().HideSoftInputFromWindow(quickAddress.WindowToken, HideSoftInputFlags.None);

            View.RequestFocus();

            return true;
        }

        /// <summary>
        /// Appends the picked address as a new last slot.
        /// </summary>
        private async void SelectedPlaceChangedHandler(object sender, EventArgs e)
        {
            var quickAddress = sender as AutoPlacesTextView;
            if (quickAddress != null && LocationsFragment != null && LocationsFragment.IsAdded)
            {
                var place = quickAddress.SelectedPlace;
                if (place != null)
                {
                    // With null Places, slot 0 is used, and SetSelectedPlace builds [place] from
                    // its one-slot default.
                    var selectedPlaceIndex = Places == null ? 0 : Places.Count();

                    // The async lambda runs as an Action, so this await ends when the action
                    // starts or the alert is shown, not when the place is stored.
                    await this.CheckOkMakingDirty(async () =>
                    {
                        if (LocationFragment.Instance != null)
                        {
                            LocationFragment.Instance.SelectedPlaceIndex = selectedPlaceIndex;

                            var setTask = LocationFragment.Instance.SetSelectedPlace(place, false);
                            // The list fragment gets the new list right away, because
                            // SetSelectedPlace assigns Places before its first await.
                            GallaZa.LocationsFragment.Instance.Places = LocationFragment.Instance.Places;

                            await setTask;
                        }
                    });

                    // The text is cleared and the search collapsed even if the user has not yet
                    // answered the confirmation.
                    quickAddress.Text = string.Empty;

                    View.RequestFocus();

                    _expandedMenuItem.CollapseActionView();
                }
            }
        }

        /// <summary>
        /// Subscribes to place selection and remembers the item for collapsing later.
        /// </summary>
        public bool OnMenuItemActionExpand(IMenuItem item)
        {
            var quickAddress = item.ActionView.FindViewById<AutoPlacesTextView>(Resource.Id.locationTitle);

            quickAddress.SelectedPlaceChanged += SelectedPlaceChangedHandler;

            _expandedMenuItem = item;

            // Focus and the keyboard are requested through a background hop back to the UI thread,
            // which queues them after the expand call has returned.
            Task.Run(() =>
            {
                Activity.RunOnUiThread(() =>
                {
                    quickAddress.RequestFocus();
                    Activity.GetInputMethodManager().ShowSoftInput(quickAddress, ShowFlags.Implicit);
                });
            });

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var handled = true;
            switch (item.ItemId)
            {
                case Resource.Id.actionModeEditing:
                    LocationsMode = LocationsMode.Editing;
                    break;
                case Resource.Id.actionModeFavourites:
                    LocationsMode = LocationsMode.Favourites;
                    break;
                case Resource.Id.actionModeDeleting:
                    HandleDeleteRequest();
                    break;
                case Resource.Id.actionBulkImport:
                    // Bulk import opens the tabs on slot Count, so the chosen place is appended.
                    SlideUpLocationTabs(Places == null ? 0 : Places.Count());
                    break;
                case Resource.Id.actionClearAll:
                    HandleClearRequest();
                    break;
                case Resource.Id.actionSettings:
                    StartActivity(new Intent(Activity, typeof(SettingsActivity)));
                    Activity.OverridePendingTransition(Resource.Animation.animation_enter, Resource.Animation.animation_leave);
                    break;
                default:
                    handled = false;
                    break;
            }
            return handled || base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Two dialogs can appear: the dirty-route check, then the remove-all question, and only
        /// the second one leads to ClearLocations.
        /// </summary>
        private async void HandleClearRequest()
        {
            var database = MainActivity.Database;

            var placesCount = Places == null ? 0 : Places.Count();

            await this.CheckOkMakingDirty(() =>
            {
                if (LocationFragment.Instance != null)
                {
                    LocationFragment.Instance.ShowAlert(
                        LocationFragment.Instance.Resources.GetString(Resource.String.warning),
                        LocationFragment.Instance.Resources.GetString(Resource.String.question_remove_all_from_route),
                        () =>
                        {
                            ClearLocations(database, placesCount);
                        });
                }
            });
        }

        /// <summary>
        /// Shows the recalculation warning and hands the action to the alert.
        /// </summary>
        private void ConfirmMakeDirty(Action action)
        {
            this.ShowAlert(
                Resources.GetString(Resource.String.warning),
                Resources.GetString(Resource.String.result_ensure_recalculated),
                action);
        }

        /// <summary>
        /// The user is asked only when the confirmClearRoute preference, true by default, is on and
        /// the route is not already dirty. Otherwise the action runs at once.
        /// </summary>
        private async Task CheckOkMakingDirty(Action action)
        {
            var confirmClearRoute = PreferenceManager.GetDefaultSharedPreferences(Activity).GetBoolean("confirmClearRoute", true);
            var dirty = await MainActivity.Database.DirtySetting;
            if (confirmClearRoute && !dirty)
            {
                ConfirmMakeDirty(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Deleting mode is entered only through the dirty-route check, because deleting changes
        /// the route.
        /// </summary>
        private async void HandleDeleteRequest()
        {
            await CheckOkMakingDirty(()=> {
                if (LocationFragment.Instance != null)
                    LocationFragment.Instance.LocationsMode = GallaZa.LocationsMode.Deleting;
            });
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // Location items appear only while the list fragment is shown in Editing mode. The
            // LocationsMode setter invalidates the menu so this condition is checked again.
            if (LocationsFragment != null && LocationsFragment.IsAdded
                && LocationsMode == LocationsMode.Editing)
            {
                inflater.Inflate(Resource.Menu.location_items, menu);

                var item = menu.FindItem(Resource.Id.createStop);

                // The createStop item expands into the search layout, with this fragment receiving
                // the expand and collapse calls.
                item.SetActionView(Resource.Layout.AutoLocationSearchLayout);
                item.SetOnActionExpandListener(this);
            }
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.LocationFragment, container, false);

            // The child fragment manager restores existing children after recreation, so the list
            // is added only when neither child is present. This avoids stacking a second fragment
            // in the container.
            if (LocationsFragment == null && LocationTabsFragment == null)
                ChildFragmentManager.BeginTransaction().Add(Resource.Id.LocationFragmentContainer, new LocationsFragment(), LocationsFragmentName).Commit();

            return view;
        }
    }
}
