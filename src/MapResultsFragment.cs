/*
 * Puts numbered place markers and route polylines on a Google map, and moves the camera either to
 * one place or to frame a set of locations. When its activity is created, a non-empty "place"
 * string extra in the starting intent makes it show that one place, built from the latitude,
 * longitude and index extras, and move the camera to it. ShowPlace waits for each place's location
 * before it adds the marker. Because of that, PlotPlaces returns before its markers appear, and
 * they can appear in any order. Started fires on every OnStart, so handlers learn when the
 * fragment has started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Preferences;

namespace GallaZa
{
	/// <summary>
	/// The results map: stop markers, route lines and the camera.
	/// </summary>
	public class MapResultsFragment : SupportMapFragment
	{
		/// <summary>
		/// Every constructor call sets this, so it points at the most recently created fragment,
		/// which may not be the one on screen.
		/// </summary>
		public static MapResultsFragment Instance { get; private set; }

		public event EventHandler Started;

		public MapResultsFragment()
		{
			Instance = this;
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);

			// Started by MainActivity.ShowLocationOnMap: the extras describe the place to show.
			var intent = Activity.Intent;
			var description = intent.GetStringExtra("place");
			if (!string.IsNullOrEmpty(description))
			{
				var place = new ResolvedPlace { Description = description, Location = new LatLng(intent.GetDoubleExtra("latitude", 0), intent.GetDoubleExtra("longitude", 0)) };
				// A missing latitude or longitude extra becomes 0. The marker title then reads,
				// for example, "0: description".
				ShowPlace(place.ToPlace(), intent.GetIntExtra("index", 0), true);
			}
		}

		public override void OnStart()
		{
			base.OnStart();

			if (Started != null)
				Started(this, EventArgs.Empty);
		}

		public void PlotPolyline(PolylineOptions polyOption)
		{
			Map.AddPolyline(polyOption);
		}

		public async void ShowPlace(Place place, int index, bool moveCamera)
		{
			var location = await place.Location;
			Map.AddMarker(new MarkerOptions().SetPosition(location).SetTitle(string.Format("{0}: {1}", index, place.Description)));

			if (moveCamera)
			{
				// The zoom comes from the "mapZoomLevel" preference, or 8 when that is unset.
				var zoom = PreferenceManager.GetDefaultSharedPreferences(Activity).GetInt("mapZoomLevel", 8);
				Map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(location, zoom));
			}
		}

		public void PlotPlaces(IEnumerable<Place> places)
		{
			var index = 0;
			foreach (var place in places)
				ShowPlace(place, index++, false);
		}

		public void ClearMap()
		{
			Map.Clear();
		}

		public void MoveCameraBounds(IEnumerable<Location> locations)
		{
			// The bounds builder needs at least one point, so a null or empty list leaves the
			// camera where it is.
			if (locations == null || !locations.Any())
				return;

			var builder = new LatLngBounds.Builder();
			foreach (var location in locations)
				builder.Include(new LatLng(location.lat, location.lon));
			// The 50 is padding in pixels, kept clear around the bounds.
			Map.MoveCamera(CameraUpdateFactory.NewLatLngBounds(builder.Build(), 50));
		}
	}
}
