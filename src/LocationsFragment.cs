/*
 * Shows the parent LocationFragment's places in a list whose first entry is the depot, and drives
 * the confirm, cancel, calculate-route and purchase buttons beneath it from the parent's
 * LocationsMode. UpdatePlaces maps the mode onto the ListView choice mode and rebuilds the adapter
 * through the Places setter, which then refreshes button mode and text. Checked or clicked rows
 * are mapped back to place indexes with DepotAndLocationsAdapter.NormalisePosition before
 * deleting, favouriting or showing on the map. Click handlers are attached in OnResume and
 * detached in OnPause, so the buttons found in OnCreateView must already exist.
 */
using System;
using Android.Graphics;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Speech;
using System.Linq;
using System.Collections.Generic;
using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;
using Android.Runtime;
using Android.Content;
using System.Threading.Tasks;
using Android.Text.Method;

namespace GallaZa {

    public class LocationsFragment : SherlockListFragment {

		#region Fields

        /// <summary>
        /// Set by the constructor to the most recently constructed fragment; ConfirmButtonHandler
        /// refreshes the credit text through it.
        /// </summary>
        public static LocationsFragment Instance { get; private set; }
		Button _purchaseCredits;
		Button _calculateRoute;
		Button _confirmButton;
		Button _cancelButton;

		#endregion

		#region Properties

		public LocationsFragment()
		{
			Instance = this;
		}

		public IEnumerable<Place> Places
		{
			// Reads through the current adapter, so it only works once the setter has installed a
			// DepotAndLocationsAdapter.
			get { return (ListAdapter as DepotAndLocationsAdapter).AllLocations; }
			set
			{
				// show depot if set:
				var depotLocationsAdapter = new DepotAndLocationsAdapter(this.Activity, value?.FirstOrDefault(), value?.Skip(1), (LocationFragment?.LocationsMode == LocationsMode.Editing), (LocationFragment?.LocationsMode == LocationsMode.Deleting), (LocationFragment?.LocationsMode == LocationsMode.Favourites));
				depotLocationsAdapter.ViewChecked += ViewCheckedHandler;
				if (ListAdapter is LocationsAdapter)
					(ListAdapter as LocationsAdapter).ViewChecked -= ViewCheckedHandler;

				this.ListAdapter = depotLocationsAdapter;
				UpdateButtonMode();
				UpdateButtonText();
			}
		}

		/// <summary>
		/// Gets a sequence of list item indexes.
		/// </summary>
		IEnumerable<int> CheckedPositions => ListView.GetCheckItemIds().Select(id => DepotAndLocationsAdapter.NormalisePosition(Convert.ToInt32(id))).ToArray();

		/// <summary>
		/// Null whenever this fragment is not hosted inside a LocationFragment.
		/// </summary>
		LocationFragment LocationFragment => ParentFragment as LocationFragment;

		MainActivity MainActivity => Activity as MainActivity;

		#endregion

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var v = inflater.Inflate(Resource.Layout.locations, container, false);
			_cancelButton = v.FindViewById<Button>(Resource.Id.buttonCancel);
			_confirmButton = v.FindViewById<Button>(Resource.Id.buttonConfirm2);
			_calculateRoute = v.FindViewById<Button>(Resource.Id.buttonCalculateRoute);
			_purchaseCredits = v.FindViewById<Button>(Resource.Id.buttonPurchaseCredits);
			return v;
		}

		public override void OnResume()
		{
			base.OnResume();

			_cancelButton.Click += CancelButtonHandler;
			_confirmButton.Click += ConfirmButtonHandler;
			_calculateRoute.Click += CalcButtonHandler;
			_purchaseCredits.Click += PurchaseButtonHandler;
		}

		public override void OnPause()
		{
			base.OnPause();

			_cancelButton.Click -= CancelButtonHandler;
			_confirmButton.Click -= ConfirmButtonHandler;
			_calculateRoute.Click -= CalcButtonHandler;
			_purchaseCredits.Click -= PurchaseButtonHandler;
		}

		void PurchaseButtonHandler(object sender, EventArgs e)
		{
			new PurchaseFragment().Show(ChildFragmentManager, "purchaseFragment");
		}

		void CalcButtonHandler(object sender, EventArgs e) {
			MainActivity a = MainActivity;
			if (a == null)
				return;
			// Disabled before the route is requested so repeated taps don't start more
			// calculations; UpdateCalcButton decides when it is enabled again.
			_calculateRoute.Enabled = false;
			a.CalculateRoute();
		}

        /// <summary>
        /// With rows checked, Deleting deletes them and Favourites stores them, and that work is
        /// awaited before the mode returns to Normal; in other modes, or with nothing checked, only
        /// the mode is reset.
        /// </summary>
        async void ConfirmButtonHandler(object sender, EventArgs e) {
			LocationFragment activeFragment = LocationFragment;

			if (activeFragment == null)
				return;

			if (CheckedPositions.Any())
			{
				Task trackOperation = null;

				switch (activeFragment.LocationsMode)
				{
					case LocationsMode.Deleting:
						// CheckedPositions re-reads the ListView on every access, so this is the
						// current checked set.
						trackOperation = activeFragment.DeletePositions(CheckedPositions);
						break;
					case LocationsMode.Favourites:
						trackOperation = FavouritePositions(CheckedPositions);
						break;
				}

				if (trackOperation != null) await trackOperation;
			}

			activeFragment.LocationsMode = LocationsMode.Normal;

			Instance?.UpdateButtonText();
        }

		async Task FavouritePositions(IEnumerable<int> favouritePositions)
		{
			var database = MainActivity.Database;
			// All favourites are stored concurrently, each looked up by its already normalised
			// index and saved by description.
			await Task.WhenAll(favouritePositions.Select(i => database.StoreFavouriteLocation(Places.ElementAt(i)?.Description)));
		}

		void CancelButtonHandler(object sender, EventArgs e)
		{
			// Returns to Normal without acting on any checked rows.
			LocationFragment.LocationsMode = LocationsMode.Normal;
		}

		public void UpdatePlaces()
		{
			// Any exception, such as having no parent LocationFragment or no ListView yet, is
			// swallowed and leaves the list as it was.
			try
			{
				// Editing allows one choice, Deleting and Favourites allow several, and every
				// other mode allows none.
				ChoiceMode choiceMode = ChoiceMode.None;

				switch (LocationFragment.LocationsMode)
				{
					default:
						break;
					case LocationsMode.Editing:
						choiceMode = ChoiceMode.Single;
						break;
					case LocationsMode.Deleting:
					case LocationsMode.Favourites:
						choiceMode = ChoiceMode.Multiple;
						break;
				}

				ListView.ChoiceMode = choiceMode;
				// note this is using the getter it is not like this.Places = _.Places!!
				Places = LocationFragment.Places;
			}
			catch (Exception)
			{ }
		}

		public override void OnActivityCreated(Bundle bundle)
		{
			base.OnActivityCreated(bundle);

			// The list is filled before the buttons are set, since UpdateButtonMode reads the
			// checked rows.
			UpdatePlaces();
			UpdateButtonMode();

			// we need to make sure this fragment manager gets the invalidate call not main:
			Activity.SupportInvalidateOptionsMenu();
		}

		void UpdateCalcButton()
		{
			// Enabled only with a non-null depot and at least one more place: depot plus one
			// location gives a count of 2 and enables it, while a null first entry disables it.
			var locs = Places;
			if (_calculateRoute != null)
				_calculateRoute.Enabled = locs != null && locs.Count() > 1 && locs.First() != null;
		}

		public async void UpdateButtonText()
		{
			var database = MainActivity.Database;
			if (database != null)
			{
				var dirtyTask = database.DirtySetting;
				var creditsTask = database.CreditsSetting;
				// The dirty flag and the credit limit are fetched concurrently before either
				// result is read.
				await Task.WhenAll(dirtyTask, creditsTask);

				// Counters are only updated when the adapter is a LocationsAdapter and the view
				// still exists; UpdateCalcButton runs either way.
				var locationAdapter = ListAdapter as LocationsAdapter;
				if (locationAdapter != null && this.View != null)
				{
					var locations = locationAdapter.Items.Count;
					var limit = creditsTask.Result;
					var lessThanLimit = locations <= limit;
					var locationsView = View.FindViewById<TextView>(Resource.Id.locationsCreditsView);
					var limitView = View.FindViewById<TextView>(Resource.Id.locationsCreditsLimit);
					locationsView.Text = locations.ToString();
					locationsView.SetTextColor(lessThanLimit ? Color.LimeGreen : Color.Firebrick);
					limitView.Text = creditsTask.Result.ToString();

					// Example: 6 locations against a limit of 5 shows red, and if the route is
					// dirty the calculate button is hidden and purchase shown; with 5 locations,
					// or a clean route, calculate stays visible.
					var calcRouteVis = lessThanLimit || !dirtyTask.Result;
					_calculateRoute.Text = Resources.GetString(dirtyTask.Result ? Resource.String.waitRecalculateRoute : Resource.String.calculateRoute);
					_calculateRoute.Visibility = calcRouteVis ? ViewStates.Visible : ViewStates.Gone;
					_purchaseCredits.Visibility = calcRouteVis ? ViewStates.Gone : ViewStates.Visible;
				}

				UpdateCalcButton();
			}
		}

		/// <summary>
		/// A "checked change" handler that sets the ListView's state and
		/// updates the LocationsMode (which should just be set to normal).
		/// </summary>
		void ViewCheckedHandler(object sender, EventArgs<Tuple<int, bool>> e)
		{
			// Item1 is the raw list position and Item2 the new checked state.
			ListView.SetItemChecked(e.Data.Item1, e.Data.Item2);
			UpdateButtonMode();

			// editing is the only mode where you change the mode when you click.
			if (LocationFragment != null && 
				LocationFragment.LocationsMode == LocationsMode.Editing)
			{
				LocationFragment.LocationsMode = LocationsMode.Normal;
				// The position is normalised to strip the depot before the location tabs are
				// shown.
				LocationFragment.SlideUpLocationTabs(DepotAndLocationsAdapter.NormalisePosition(e.Data.Item1));
			}
		}

		/// <summary>
		/// Sets the text and converts the visibility of the confirm button
		/// based on the location mode (defaults to "Normal").
		/// </summary>
		public async void UpdateButtonMode()
		{
			if(LocationFragment != null)
			{
				// Every mode other than Deleting gets the favourite text, even when the button is
				// hidden.
				_confirmButton.Text = Resources.GetString(LocationFragment.LocationsMode == LocationsMode.Deleting ?
														  Resource.String.confirmDelete : Resource.String.confirmFavourite);
				_confirmButton.Enabled = CheckedPositions.Any();

				// hide those sections that are not applicable for the delete/confirm mode:
				_confirmButton.Visibility = LocationFragment.LocationsMode == LocationsMode.Deleting || LocationFragment.LocationsMode == LocationsMode.Favourites ? ViewStates.Visible : ViewStates.Gone;
				bool show = LocationFragment.LocationsMode != LocationsMode.Normal;
				// The credits panel is shown in any mode other than Normal.
				View.FindViewById(Resource.Id.locationsCreditsPanel).Visibility = show ? ViewStates.Visible : ViewStates.Gone;

				// calctypePanel
				bool hideCalculateRoute = show ? true : (MainActivity != null && MainActivity.IsLandscapeTablet) ? !await MainActivity.Database.DirtySetting : false;
				// Any non-Normal mode hides the panel; in Normal mode a landscape tablet hides it
				// while the route setting is not dirty, and other devices always show it.
				View.FindViewById(Resource.Id.calctypePanel).Visibility = hideCalculateRoute ? ViewStates.Gone : ViewStates.Visible;
			}
		}

		public override void OnListItemClick(ListView listView, View view, int position, long id)
		{
			try
			{
				base.OnListItemClick(listView, view, position, id);
				// Get the position of the clicked location and
				// strip depot from indexing:
				var index = DepotAndLocationsAdapter.NormalisePosition(position);

				// Yields null when the index lies past the last place, which is how a placeholder
				// row is detected.
				var place = Places.Where((p, i) => i == index).SingleOrDefault();

				if (place != null)
					ShowLocationOnMap(place, index);
				else
					// check for the case when placeholder clicked:
					LocationFragment.SlideUpLocationTabs(index);
			}
			catch (Exception)
			{}
		}

		async void ShowLocationOnMap(Place place, int index)
		{
			// Lets the click handler start the map update without awaiting it.
			await MainActivity.ShowLocationOnMap(place, index, false);
		}
    }
}
