/*
 * Tests single rules, driving the code either through a TestPhone or by calling classes directly.
 * They cover the depot-and-stops adapter layout, cancelling the changed-route warning, trimming
 * recent and favourite places to stored limits, polyline decoding, and the alerts shown when the
 * route server refuses, answers an unknown status or cannot be reached. Private ResultTabsFragment
 * methods are reached by reflection, so renaming them breaks these tests. Phone tests store stops
 * and settings before Boot, then script taps and read the rendered screen text.
 */
using System.Reflection;
using Android.Gms.Maps.Model;
using SocketIOClient.Messages;
using Xunit;
using static GallaZa.Tests.JobTests;
using static GallaZa.Tests.TestPhone;

namespace GallaZa.Tests
{
	/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
	public class RuleTests
	{
		[Fact]
		public void AdapterRowsMapToDepotAndStops()
		{
			var depot = new Place { Description = "depot" };
			var stops = new[] { new Place { Description = "a" }, new Place { Description = "b" } };
			var adapter = new DepotAndLocationsAdapter(null, depot, stops, false, false, false);
			// With two stops the adapter has six rows: rows 0, 2 and 5 hold no place, and only
			// rows 0 and 2 are disabled.
			Assert.Equal(6, adapter.Count);
			Assert.Equal(new[] { null, "depot", null, "a", "b", null }, Enumerable.Range(0, 6).Select(i => adapter[i]?.Description));
			Assert.Equal(new[] { false, true, false, true, true, true }, Enumerable.Range(0, 6).Select(adapter.IsEnabled));
			// NormalisePosition maps the enabled rows 1, 3, 4, 5 to 0 through 3, so the trailing
			// row lands one past the last stop.
			Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { 1, 3, 4, 5 }.Select(DepotAndLocationsAdapter.NormalisePosition));
			Assert.Equal(new[] { "depot", "a", "b" }, adapter.AllLocations.Select(p => p.Description));
		}

		[Fact]
		public void CancellingTheDirtyRouteWarningChangesNothing()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower);
			phone.Setting(Settings.Dirty, false);
			phone.Boot();
			// After the warning is cancelled, no confirm button may appear and the dirty setting
			// must stay false.
			var screen = phone.Run("menu actionModeDeleting", "dialog cancel", "row 4", "screen");
			Assert.DoesNotContain("buttonConfirm2", screen);
			Assert.Contains("message: The route has changed", screen);
			Assert.False(phone.Database().DirtySetting.Result);
		}

		[Fact]
		public void RecentsAndFavouritesArePurgedToTheirLimits()
		{
			using var phone = new TestPhone();
			// The limits are written before a second phone opens the same home, so they are in
			// place when it starts.
			File.WriteAllText(Path.Combine(phone.Home, "shared_prefs.json"), "{\"numRecents\":\"10\",\"numFavourites\":\"2\"}");
			using var again = new TestPhone(phone.Home);
			var database = again.Database();
			for (var i = 0; i < 12; i++)
			{
				database.StoreLocation("place " + i, 51 + i / 100.0, 0, 0).Wait();
				database.StoreFavouriteLocation("place " + i).Wait();
			}
			// Of twelve stored places only the newest ten remain, newest first; place 1 is purged
			// so completely that FindLocation no longer finds it.
			Assert.Equal(Enumerable.Range(2, 10).Reverse().Select(i => "place " + i), database.RecentLocations.Result.Select(l => l.Description));
			Assert.Equal(new[] { "place 11", "place 10" }, database.FavouriteLocations.Result.Select(l => l.Description));
			Assert.Null(database.FindLocation("place 1").Result);
		}

		[Fact]
		public void PolylinesDecodeAsTheServerEncodesThem()
		{
			var decode = typeof(ResultTabsFragment).GetMethod("DecodePolylinePoints", BindingFlags.NonPublic | BindingFlags.Static);
			var points = (List<LatLng>)decode.Invoke(null, new object[] { "_p~iF~ps|U_ulLnnqC_mqNvxq`@" });
			Assert.Equal(new[] { (38.5, -120.2), (40.7, -120.95), (43.252, -126.453) }, points.Select(p => (p.Latitude, p.Longitude)));
			// An empty encoded string yields an empty list rather than failing.
			Assert.Empty((List<LatLng>)decode.Invoke(null, new object[] { "" }));
		}

		[Theory]
		[InlineData(false, "No route could be found between these stops.")]
		[InlineData(true, "The route has too many stops to calculate.")]
		public void RouteServerRefusalsAreAlerted(bool tooMany, string message)
		{
			using var phone = new TestPhone();
			if (tooMany)
			{
				var database = phone.Database();
				// Twenty-six stops, with credits set to 100, lead to the too-many-stops refusal;
				// Downing to Sydney leads to the no-route refusal.
				for (var i = 0; i < 26; i++)
					database.StoreLocation("stop " + i, 51.5 + i / 1000.0, -0.1, i).Wait();
				phone.Setting(Settings.Credits, 100);
			}
			else
				phone.StoreStops(Downing, Sydney);
			phone.Boot();
			var alert = phone.Run("tap buttonCalculateRoute", "wait 1500", "screen");
			InOrder(alert, "== ResultsActivity", "title: No Route", "message: " + message);
			// A refused route leaves the dirty flag set.
			Assert.True(phone.Database().DirtySetting.Result);
		}

		[Fact]
		public void AnotherRouteStatusIsAlertedWithTheStatus()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower);
			phone.Boot();
			phone.Run("tap buttonCalculateRoute", "wait 1500");
			var fragment = ResultTabsFragment.Instance;
			var callback = typeof(ResultTabsFragment).GetMethod("CalculateCallback", BindingFlags.NonPublic | BindingFlags.Instance);
			// An unrecognised status is passed straight to the callback and must appear verbatim
			// in the alert.
			var reply = new JsonEncodedEventMessage { Args = new object[] { "{\"status\":\"OVER_QUERY_LIMIT\"}" } };
			callback.Invoke(fragment, new object[] { reply, phone.Database(), fragment.Resources });
			InOrder(phone.Run("screen"), "title: No Route", "message: The route server answered: OVER_QUERY_LIMIT");
		}

		[Fact]
		public void NoRouteServerGivesTheNoInternetAlert()
		{
			using var phone = new TestPhone(servers: false);
			phone.StoreStops(Downing, Tower);
			phone.Boot();
			InOrder(phone.Run("tap buttonCalculateRoute", "wait 5500", "screen"), "== ResultsActivity", "title: No Internet", "message: No internet connection. Please try again later.");
			// With no server reachable, the credits setting must still read 10 after the failed
			// attempt.
			Assert.Equal(10, phone.Database().CreditsSetting.Result);
		}
	}
}
