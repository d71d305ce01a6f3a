/*
 * Drives the app end to end: each test first stores stops or settings, then boots the phone and
 * feeds text commands to Run, and checks the screen text that comes back, mostly with InOrder so
 * rows and markers must appear in sequence. Some tests reopen a second TestPhone on the same Home
 * to check what survives a restart. Others read the database or the PlayStore directly to see what
 * was stored, bought or consumed. The waits give lookups and the route calculation time to answer
 * before the screen is read.
 */
using Xunit;
using static GallaZa.Tests.TestPhone;

namespace GallaZa.Tests
{
	/// <summary>One test a job of JOBS.md, each driving the app on the stand-in phone from its launcher.</summary>
	public class JobTests
	{
		/// <summary>
		/// Each part is searched from just past the previous match, ordinally and so
		/// case-sensitively; in "a b a" the parts "b", "a" match at 2 and 4 and pass, while "a",
		/// "a", "a" fails on the third.
		/// </summary>
		internal static void InOrder(string text, params string[] parts)
		{
			var at = 0;
			foreach (var part in parts)
			{
				var found = text.IndexOf(part, at, StringComparison.Ordinal);
				Assert.True(found >= 0, "\"" + part + "\" not found in order in:\n" + text);
				at = found + part.Length;
			}
		}

		[Fact]
		public void J1_StartShowsTheListWithTheStoredStopsInOrder()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower);
			// The rows are Depot, the first stop, a Stops header, the other stops and then Add a
			// stop, so each stop's row number shifts by one past the header.
			InOrder(phone.Boot(), "[start SplashActivity]", "[start MainActivity]", "== MainActivity", "0: Depot", "1: " + Downing, "2: Stops", "3: " + Tower, "4: Add a stop", "buttonCalculateRoute: [Recalculate Route]");
		}

		[Fact]
		public void J2_AddStopByAddressIsListedAndStored()
		{
			// Not declared with using, because it is disposed by hand before a second TestPhone
			// reopens the same Home.
			var phone = new TestPhone();
			phone.Boot();
			// On an empty list row 1 is the Add a stop under Depot (see J11), so the suggestion
			// picked next becomes the stop at row 1.
			Assert.Contains("  0: " + Downing, phone.Run("row 1", "tab find", "type addressEditText downing", "wait 1500", "screen"));
			Assert.Contains("1: " + Downing + " | Latitude: 51.503396, Longitude: -0.12764", phone.Run("row 0 addressEditText", "screen"));
			phone.Dispose();
			// Finding the stop again after the restart shows it was stored, not only shown.
			using var again = new TestPhone(phone.Home);
			Assert.Contains("1: " + Downing + " |", again.Boot());
		}

		[Fact]
		public void J3_AddCurrentLocation()
		{
			using var phone = new TestPhone();
			phone.Boot();
			// The fix is 51.5034,-0.1276, yet the stop shows 51.503396,-0.12764, so its position
			// comes from the address looked up for the fix, not from the fix itself.
			Assert.Contains("currentAddressItem: " + Downing + " | Latitude: 51.503396, Longitude: -0.12764", phone.Run("geo 51.5034 -0.1276", "row 1", "tab current", "screen"));
			Assert.Contains("1: " + Downing + " |", phone.Run("tap currentLocationButton", "screen"));
		}

		[Fact]
		public void J4_AddFromContacts()
		{
			using var phone = new TestPhone();
			phone.Boot();
			phone.Run("contact Zoe Brown; 21 New Globe Walk; London; England; SE1 9DT; United Kingdom",
				"contact Adam Ant; 10 Downing Street; London; England; SW1A 2AA; United Kingdom",
				"contact No Region; 1 High Street; London; ; N1; United Kingdom");
			var contacts = phone.Run("row 1", "tab contacts", "screen");
			// Contacts are listed by name, whatever order they were added in, and the one with an
			// empty region field is left out.
			InOrder(contacts, "0: Adam Ant | " + Downing, "1: Zoe Brown | " + Globe);
			Assert.DoesNotContain("No Region", contacts);
			// Picking a contact fills the address box, and after the wait that address is also the
			// first suggestion.
			InOrder(phone.Run("row 1", "wait 1500", "screen"), "addressEditText: \"" + Globe + "\"", "  0: " + Globe);
			Assert.Contains("1: " + Globe + " |", phone.Run("row 0 addressEditText", "screen"));
		}

		[Fact]
		public void J5_AddFromRecentsNewestFirst()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower, Globe);
			var database = phone.Database();
			database.RemoveCurrentLocation(2).Wait();
			database.RemoveCurrentLocation(1).Wait();
			phone.Boot();
			// The recents list the stored stops newest first, the reverse of the order given to
			// StoreStops.
			InOrder(phone.Run("row 3", "tab recents", "screen"), "0: " + Globe, "1: " + Tower, "2: " + Downing);
			InOrder(phone.Run("row 1", "screen"), "1: " + Downing, "3: " + Tower, "4: Add a stop");
		}

		[Fact]
		public void J6_AddFromFavourites()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower);
			var database = phone.Database();
			database.StoreFavouriteLocation(Tower).Wait();
			database.RemoveCurrentLocation(1).Wait();
			phone.Boot();
			var favourites = phone.Run("row 3", "tab favourites", "screen");
			Assert.Contains("0: " + Tower, favourites);
			// Only the text from the tabs line on is searched, so rows of the stop list above it
			// do not count; there must be no second favourite.
			Assert.DoesNotContain("1: ", favourites.Substring(favourites.IndexOf("tabs: address")));
			InOrder(phone.Run("row 0", "screen"), "1: " + Downing, "3: " + Tower, "4: Add a stop");
		}

		[Fact]
		public void J7_QuickAddAppendsTheStop()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing);
			phone.Boot();
			Assert.Contains("action view: locationTitle", phone.Run("menu actionModeEditing", "menu createStop", "screen"));
			InOrder(phone.Run("type locationTitle tower of", "wait 1500", "row 0 locationTitle", "screen"), "1: " + Downing, "3: " + Tower, "4: Add a stop");
		}

		[Fact]
		public void J8_ReplaceAStop()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower);
			phone.Boot();
			// Checking a stop in Editing mode opens the address tabs; the address picked next
			// takes that stop's place at row 3 instead of being added.
			Assert.Contains("tabs: [address]", phone.Run("menu actionModeEditing", "check 3", "screen"));
			var list = phone.Run("tab find", "type addressEditText globe", "wait 1500", "row 0 addressEditText", "screen");
			InOrder(list, "1: " + Downing, "3: " + Globe, "4: Add a stop");
			Assert.DoesNotContain(Tower, list);
		}

		[Fact]
		public void J9_DeleteStopsAfterTheWarning()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower, Globe);
			phone.Setting(Settings.Dirty, false);
			phone.Boot();
			Assert.Contains("message: The route has changed and will need recalculating.", phone.Run("menu actionModeDeleting", "screen"));
			// With three stops, rows 1 and 4 are Downing and Globe; after deleting them the depot
			// slot shows Add a stop and Tower, the only stop stored, keeps CurrentIndex 1.
			var list = phone.Run("dialog ok", "check 1", "check 4", "tap buttonConfirm2", "screen");
			InOrder(list, "1: Add a stop", "2: Stops", "3: " + Tower, "4: Add a stop");
			Assert.DoesNotContain(Globe, list);
			var stored = phone.Database().CurrentLocations.Result;
			Assert.Equal(new[] { Tower }, stored.Select(l => l.Description));
			Assert.Equal(1, stored[0].CurrentIndex);
		}

		[Fact]
		public void J10_MarkedFavouritesAreListed()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower);
			phone.Boot();
			// Row 4 is the Add a stop row, tapped only to open the tabs and reach the favourites
			// list.
			var favourites = phone.Run("menu actionModeFavourites", "check 3", "tap buttonConfirm2", "row 4", "tab favourites", "screen");
			Assert.True(favourites.Contains("0: " + Tower), favourites);
			Assert.Contains("0: " + Tower, favourites.Substring(favourites.IndexOf("tabs: address")));
			Assert.DoesNotContain(Downing, favourites.Substring(favourites.IndexOf("tabs: address")));
		}

		[Fact]
		public void J11_ClearAll()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower);
			phone.Boot();
			Assert.Contains("message: Remove all stops from the route?", phone.Run("menu actionClearAll", "screen"));
			InOrder(phone.Run("dialog ok", "screen"), "0: Depot", "1: Add a stop", "2: Stops", "3: Add a stop");
			Assert.Empty(phone.Database().CurrentLocations.Result);
		}

		[Fact]
		public void J12_SettingsAreClampedKeptAndUsed()
		{
			var phone = new TestPhone();
			phone.Boot();
			InOrder(phone.Run("menu actionSettings", "screen"), "pref confirmClearRoute", "[x]", "pref mapZoomLevel", ": 8", "pref numRecents", ": 50");
			// The typed values are 5 and 500, and the screen shows 10 and 100, so the counts are
			// clamped to that range.
			var screen = phone.Run("pref confirmClearRoute", "pref mapZoomLevel", "type seekBar 11", "dialog ok",
				"pref numRecents", "type android:edit 5", "dialog ok", "pref numFavourites", "type android:edit 500", "dialog ok", "screen");
			InOrder(screen, "confirmClearRoute \"Confirm clearing the route\": [ ]", "mapZoomLevel \"Map zoom level\": 12", "numRecents \"Number of recents\": 10", "numFavourites \"Number of favourites\": 100");
			// Text that is not a number gives 50, the value shown at first, not the 10 set before.
			Assert.Contains("numRecents \"Number of recents\": 50", phone.Run("pref numRecents", "type android:edit many", "dialog ok", "screen"));
			phone.Dispose();
			using var again = new TestPhone(phone.Home);
			again.StoreStops(Downing);
			again.Setting(Settings.Dirty, false);
			again.Boot();
			Assert.Contains("tabs: [address]", again.Run("row 3", "screen"));
			// Opening the stop at row 1 puts the camera at the saved zoom 12, not the 8 seen in
			// J16.
			Assert.Contains("camera at 51.5034,-0.12764 zoom 12", again.Run("back", "row 1", "screen"));
		}

		[Fact]
		public void J13_CalculateRoute()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower, Globe);
			phone.Boot();
			// With three stops the route server takes two 400 ms steps, so at 500 ms the progress
			// dialog is still up, and 2000 ms later it has gone.
			InOrder(phone.Run("tap buttonCalculateRoute", "wait 500", "screen"), "[start ResultsActivity]", "== ResultsActivity", "-- dialog --", "PercentageText: ", "%", "ProgressBar: ");
			var map = phone.Run("wait 2000", "screen");
			// Nearest neighbour from Downing picks Globe before Tower, since Globe lies nearer in
			// longitude, so the stops come back as Downing, Globe, Tower and are stored in that
			// order.
			InOrder(map, "marker \"0: " + Downing, "marker \"1: " + Globe, "marker \"2: " + Tower, "line 2 points 51.5034,-0.12764 to 51.50808,-0.09719", "line 2 points 51.50808,-0.09719 to 51.50811,-0.07595");
			Assert.DoesNotContain("-- dialog --", map);
			var database = phone.Database();
			Assert.Equal(new[] { Downing, Globe, Tower }, database.CurrentLocations.Result.Select(l => l.Description));
			Assert.Equal(8, database.CreditsSetting.Result);
			Assert.False(database.DirtySetting.Result);
		}

		[Fact]
		public void J13_CalculateWhileAStopIsStillBeingLookedUp()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing);
			phone.Boot();
			using var api = new PlacesApi(Tower, Places[Tower], 3000);
			// Run goes on another thread, so a hang fails the test after 30 s instead of blocking
			// it.
			var run = Task.Run(() => phone.Run("row 3", "tab find", "type addressEditText tower", "wait 1500", "row 0 addressEditText", "tap buttonCalculateRoute", "wait 2000", "screen"));
			Assert.True(run.Wait(30000), "the phone hangs");
			InOrder(run.Result, "== ResultsActivity", "marker \"0: " + Downing, "marker \"1: " + Tower);
		}

		[Fact]
		public void J13_AStopThatCannotBeFoundIsRefusedWithoutCrashing()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing);
			phone.Boot();
			using var api = new PlacesApi("Nowhere Lane", null);
			Assert.Contains("3: Nowhere Lane", phone.Run("row 3", "tab find", "type addressEditText nowhere", "wait 1500", "row 0 addressEditText", "screen"));
			var shown = phone.Run("row 3", "screen");
			Assert.DoesNotContain("E/AndroidRuntime", shown);
			Assert.DoesNotContain("ResultsActivity", shown);
			var calculated = phone.Run("tap buttonCalculateRoute", "wait 1500", "screen");
			Assert.DoesNotContain("E/AndroidRuntime", calculated);
			// The route server answers INVALID_REQUEST only when it cannot read a stop's name, lat
			// or lon, which is what a stop without a location gives it.
			InOrder(calculated, "== ResultsActivity", "title: No Route", "message: The route server answered: INVALID_REQUEST");
		}

		[Fact]
		public void J14_DirectionsOfTheLastRouteBlankWhileDirty()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower);
			phone.Boot();
			// The 2.2 miles at AverageMph 30 come to about 4.4 minutes, which Math.Round makes 4.
			InOrder(phone.Run("tap buttonCalculateRoute", "wait 1500", "tab directions", "screen"),
				"Total Distance: 2.2 miles", "Total Duration: 4 minutes", Downing + " to " + Tower + ": 2.2 miles", "Copyright(s): Route data: GallaZa stand-in route server");
			phone.Setting(Settings.Dirty, true);
			// Once Dirty is set, the directions of the last route are no longer shown.
			Assert.DoesNotContain("Total Distance", phone.Run("back", "row 3", "tab directions", "screen"));
		}

		[Fact]
		public void J15_ViewTheLastRouteWithoutRecalculating()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower, Globe);
			phone.Boot();
			InOrder(phone.Run("tap buttonCalculateRoute", "wait 2000", "back", "screen"), "1: " + Downing, "3: " + Globe, "4: " + Tower, "buttonCalculateRoute: [Calculate Route]");
			// A second tap shows the stored route at once, with no progress dialog and no change
			// to the credits.
			var map = phone.Run("tap buttonCalculateRoute", "screen");
			InOrder(map, "marker \"0: " + Downing, "marker \"1: " + Globe, "marker \"2: " + Tower, "line 2 points", "line 2 points");
			Assert.DoesNotContain("PercentageText", map);
			Assert.Equal(8, phone.Database().CreditsSetting.Result);
		}

		[Fact]
		public void J16_ShowAStopOnTheMap()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower);
			phone.Boot();
			var map = phone.Run("row 3", "screen");
			// Tapping a stop shows only its own marker, with the camera on it at zoom 8.
			InOrder(map, "== ResultsActivity", "map: camera at 51.50811,-0.07595 zoom 8", "marker \"1: " + Tower + "\" 51.50811,-0.07595");
			Assert.DoesNotContain(Downing, map);
		}

		[Fact]
		public void J17_TabletLandscapeShowsResultsBesideTheList()
		{
			using var phone = new TestPhone(tablet: true);
			phone.StoreStops(Downing, Tower, Globe);
			phone.Boot();
			InOrder(phone.Run("rotate", "screen"), "== MainActivity (landscape)", "3: " + Tower, "tabs: [mapResults] directions", "map: ");
			InOrder(phone.Run("tap buttonCalculateRoute", "wait 500", "screen"), "== MainActivity", "tabs: [mapResults]", "-- dialog --", "PercentageText");
			var route = phone.Run("wait 2000", "screen");
			InOrder(route, "== MainActivity", "android:list", "marker \"0: " + Downing, "marker \"1: " + Globe, "marker \"2: " + Tower);
			Assert.DoesNotContain("ResultsActivity", route);
			// The calculation has reordered the stops to Downing, Globe, Tower, so row 4 is now
			// Tower, shown as route marker 2 in the same activity.
			var stop = phone.Run("row 4", "screen");
			InOrder(stop, "== MainActivity", "map: camera at 51.50811,-0.07595 zoom 8", "marker \"2: " + Tower);
			Assert.DoesNotContain("marker \"0:", stop);
		}

		[Fact]
		public void J18_BuyLocationPacks()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower, Globe);
			phone.Setting(Settings.Credits, 1);
			var boot = phone.Boot();
			Assert.True(boot.Contains("buttonPurchaseCredits: [Purchase Credits]"), boot);
			InOrder(phone.Run("tap buttonPurchaseCredits", "screen"), "title: Purchase location packs", "0: A pack of 20 locations | $0.99", "5: A pack of 5000 locations | $69.99", "cancel [Cancel]");
			var unpaid = phone.Run("dialog 0", "screen");
			InOrder(unpaid, "[Play Store: the purchase of 20.locations was not paid; cancelled]", "buttonPurchaseCredits: [Purchase Credits]");
			// The purchase screen answered unpaid, so the credits stay at 1 and no DbPurchase row
			// is written.
			var database = phone.Database().Initialize().Result;
			Assert.Equal(1, database.CreditsSetting.Result);
			Assert.Equal(0, database.Database.Table<DbPurchase>().CountAsync().Result);
			phone.Store.PayNextPurchase();
			var paid = phone.Run("tap buttonPurchaseCredits", "dialog 1", "screen");
			InOrder(paid, "[Play Store: 50.locations purchased]", "buttonCalculateRoute: [Recalculate Route]");
			Assert.DoesNotContain("buttonPurchaseCredits", paid);
			// The 50 credits of the pack are added to the 1 set before, and the purchase is
			// consumed, so the store lists none as owned.
			Assert.Equal(51, database.CreditsSetting.Result);
			var purchase = Assert.Single(database.Database.Table<DbPurchase>().ToListAsync().Result);
			Assert.Equal(("50.locations", 50), (purchase.ProductId, purchase.Locations));
			Assert.Empty(phone.Store.GetPurchases(3, phone.Phone.PackageName, "inapp", null).GetStringArrayList("INAPP_PURCHASE_DATA_LIST"));
			// The button is gone once there are enough credits, so tapping it fails.
			Assert.Contains("error: ", phone.Run("tap buttonPurchaseCredits"));
		}

		[Fact]
		public void J18_PurchaseOwnedAtStartIsConsumedAndCreditedOnce()
		{
			var phone = new TestPhone();
			phone.Store.Own("20.locations", phone.Phone.PackageName);
			phone.Boot();
			var database = phone.Database().Initialize().Result;
			// 20 credits of the owned pack are added once at boot and recorded in one DbPurchase
			// row; the reopened phone still shows 30.
			Assert.Equal(30, database.CreditsSetting.Result);
			Assert.Equal(1, database.Database.Table<DbPurchase>().CountAsync().Result);
			phone.Dispose();
			using var again = new TestPhone(phone.Home);
			again.Boot();
			Assert.Equal(30, again.Database().CreditsSetting.Result);
		}

		[Fact]
		public void J19_BackClosesTabsThenModeThenScreen()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing);
			phone.Boot();
			// Back closes the tabs first, then leaves Deleting mode, and only then finishes
			// MainActivity and ends the phone.
			Assert.Contains("tabs: [address]", phone.Run("row 3", "screen"));
			var list = phone.Run("back", "menu actionModeDeleting", "screen");
			Assert.Contains("buttonConfirm2: [Delete]", list);
			Assert.DoesNotContain("tabs: [address]", list);
			var normal = phone.Run("back", "screen");
			InOrder(normal, "3: Add a stop", "buttonCalculateRoute");
			Assert.DoesNotContain("buttonConfirm2", normal);
			Assert.Contains("[finish MainActivity]", phone.Run("back"));
			Assert.True(phone.Phone.Ended);
		}

		[Fact]
		public void J20_RotationKeepsStopsModeAndSelection()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower, Globe);
			phone.Boot();
			InOrder(phone.Run("menu actionModeFavourites", "rotate", "screen"), "(landscape)", "1: " + Downing, "3: " + Tower, "4: " + Globe, "buttonConfirm2: [Add to favourites]");
			// The open tabs and the checked row survive the rotation, so the address picked
			// afterwards still replaces Globe at row 4.
			Assert.Contains("tabs: [address]", phone.Run("menu actionModeEditing", "check 4", "rotate", "screen"));
			InOrder(phone.Run("tab find", "type addressEditText buckingham", "wait 1500", "row 0 addressEditText", "screen"),
				"(portrait)", "1: " + Downing, "3: " + Tower, "4: Buckingham Palace", "5: Add a stop");
		}

		[Fact]
		public void J20_RotationDuringCalculationKeepsItGoing()
		{
			using var phone = new TestPhone();
			phone.StoreStops(Downing, Tower, Globe);
			phone.Boot();
			// The calculation started before the rotation finishes afterwards and is paid for only
			// once, leaving 8 credits as in J13.
			InOrder(phone.Run("tap buttonCalculateRoute", "rotate", "screen"), "== ResultsActivity (landscape)", "-- dialog --", "ProgressBar");
			InOrder(phone.Run("wait 2000", "screen"), "marker \"0: " + Downing, "marker \"1: " + Globe, "marker \"2: " + Tower);
			Assert.Equal(8, phone.Database().CreditsSetting.Result);
		}

		[Fact]
		public void J20_RotationFromTabletLandscapeMovesTheCalculationToTheResultsScreen()
		{
			using var phone = new TestPhone(tablet: true);
			phone.StoreStops(Downing, Tower, Globe);
			phone.Boot();
			// A calculation started beside the list on a landscape tablet moves to ResultsActivity
			// when the tablet is turned to portrait, and it still stores the new order.
			InOrder(phone.Run("rotate", "tap buttonCalculateRoute", "rotate", "screen"), "[start ResultsActivity]", "== ResultsActivity (portrait)", "-- dialog --", "ProgressBar");
			InOrder(phone.Run("wait 2000", "screen"), "== ResultsActivity", "marker \"0: " + Downing, "marker \"1: " + Globe, "marker \"2: " + Tower);
			Assert.Equal(new[] { Downing, Globe, Tower }, phone.Database().CurrentLocations.Result.Select(l => l.Description));
		}
	}
}
