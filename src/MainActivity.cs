/*
 * Main screen holding a LocationFragment and, on a landscape tablet, a results fragment in the
 * same layout. Routes and map views go to that fragment when it is in the layout; otherwise a
 * ResultsActivity is started and the data travels as intent extras. Location and billing data are
 * saved into a MainRuntimeState. Back presses first pop the location fragment's child back stack,
 * then return LocationsMode to Normal, and only then fall through to the default. The database is
 * set up before anything else in OnCreate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Widget;
using Android.Runtime;
using Android.Views;
using Xamarin.ActionbarSherlockBinding.Views;
using Newtonsoft.Json;
using Android.Support.V4.View;
using Xamarin.ActionbarSherlockBinding.App;
using Android.Content.PM;

namespace GallaZa
{
	[Activity (Label = "GallaZa", Theme = "@style/Theme.Sherlock")]
	public class MainActivity : BillingActivity
	{
		private LocationFragment LocationFragment { get { return this.FindFragmentById <LocationFragment> (Resource.Id.locationFragment); } }

		public bool IsLandscapeTablet
		{
			get
			{
				// True only when the results fragment exists, is added, and is declared in this
				// layout.
				return this.ResultTabsFragment != null && this.ResultTabsFragment.IsAdded && this.ResultTabsFragment.IsInLayout;
			}
		}

		protected override ResultsRuntimeState RuntimeStateObject
		{
			get
			{
				// Without the location fragment there are no stops to keep, so the base state is
				// enough; otherwise a MainRuntimeState is returned for PopulateRuntimeState to
				// fill.
				return this.LocationFragment == null ? base.RuntimeStateObject : new MainRuntimeState ();
			}
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			return base.OnOptionsItemSelected (item);
		}

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			var created = base.OnCreateOptionsMenu (menu);
			// Base menu items come first and the Locations menu is added after them; the base
			// result is returned unchanged.
			this.SupportMenuInflater.Inflate (Resource.Menu.Locations, menu);
			return created;
		}

		protected override void OnCreate (Bundle bundle)
		{
			// Blocks until database setup finishes, and runs before base.OnCreate so fragments
			// created there can use Database.
			Task.Run (() => Database.SetupDatabase (this)).Wait ();

			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Locations);
		}


		protected override void PopulateRuntimeState (ResultsRuntimeState runtimeState)
		{
			base.PopulateRuntimeState (runtimeState);

			var mainRuntime = runtimeState as MainRuntimeState;
			if (mainRuntime != null)
			{
				var locationFragment = this.LocationFragment;
				if (locationFragment != null)
				{
					// These fields are filled only when the location fragment exists; otherwise
					// the state stays as the base populated it.
					mainRuntime.Places = locationFragment.Places;
					mainRuntime.LocationsMode = locationFragment.LocationsMode;
					mainRuntime.SelectedIndex = locationFragment.SelectedPlaceIndex;
					mainRuntime.ProductList = ProductList;
					mainRuntime.InAppBillingService = InAppBillingService;
					mainRuntime.OriginalConnection = OriginalConnection;
				}
			}
		}

		protected override async Task ConsumePurchases (IEnumerable<PurchaseData> purchases)
		{
			await base.ConsumePurchases (purchases);

			// Button text is refreshed after purchases are consumed, since it can depend on them.
			var locationFragment = this.LocationFragment;
			if (locationFragment != null)
				this.LocationFragment.UpdateButtonText ();
		}

		public override void OnBackPressed ()
		{
			var locationFragment = this.LocationFragment;

			// Each back press undoes one step: first a child fragment, then a non-normal mode, and
			// only then the activity.
			if (locationFragment != null && locationFragment.ChildFragmentManager.BackStackEntryCount > 0)
			{
				locationFragment.ChildFragmentManager.PopBackStack ();
				return;
			}

			if (locationFragment != null && locationFragment.LocationsMode != LocationsMode.Normal)
			{
				locationFragment.LocationsMode = LocationsMode.Normal;
				return;
			}

			base.OnBackPressed ();
		}

		public void CalculateRoute ()
		{
			var locationFragment = this.LocationFragment;
			if (locationFragment != null)
			{
				// A deferred query; it is enumerated by the results fragment or by JsonConvert,
				// whichever path is taken.
				var locations = 
					from p in locationFragment.Places 
					select p.ToLocation ();

				var results = this.ResultTabsFragment;
				// With the results fragment in this layout the route is computed in place;
				// otherwise the locations go to ResultsActivity as a JSON "locations" extra.
				if (results != null && results.IsInLayout)
                {
					results.CalculateRoute (locations);
                }
                else
                {
					this.StartResultsActivity (intent =>
						intent.PutExtra ("locations", JsonConvert.SerializeObject (locations)));
                }
			}
		}

		public void StartResultsActivity (Action <Intent> setupIntent)
		{
			var intent = new Intent (this, typeof (ResultsActivity));
			setupIntent (intent);
			this.StartActivity (intent);
			// Slide-in animation; ResultsActivity plays the reverse when the user goes back.
			OverridePendingTransition (Resource.Animation.right_in, Resource.Animation.left_out);
		}

		public void ReIndexCurrentLocations (IEnumerable <int> map)
		{
			// Any exception from the reindexing is swallowed, so callers never see it fail.
			try
			{
				var locationFragment = this.LocationFragment;
				if (locationFragment != null)
				{
					locationFragment.ReIndexCurrentLocations (map);
				}
			}
            catch (Exception)
            {
            }
		}

		public async Task ShowLocationOnMap (Place place, int index, bool onlySameActivity)
		{
			var results = ResultTabsFragment;
			if (results != null && results.IsInLayout)
			{
				// Waits for the coordinates; if they are null the map is left alone. Either way
				// the method returns here, so no activity is started.
				if (await place.Location != null)
				{
					results.ClearMap ();
					results.ShowPlace (place, index);
				}
				return;
			}

			// A separate activity is only started once the location has resolved to coordinates,
			// since they must go into the intent right away.
			if (!onlySameActivity && place.Location.Status == TaskStatus.RanToCompletion && place.Location.Result != null)
			{
				StartResultsActivity (intent => 
				{
					intent.PutExtra ("index", index);
					intent.PutExtra ("place", place.Description);

					// Locks on the coordinate object so latitude and longitude are read together.
					lock (place.Location.Result)
					{
						intent.PutExtra("latitude", place.Location.Result.Latitude);
						intent.PutExtra("longitude", place.Location.Result.Longitude);
					}
				});
			}
		}
	}
}
