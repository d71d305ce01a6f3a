/*
 * Hosts a two-tab results screen (map and directions) and runs a route calculation over a
 * Socket.IO connection. CalculateRoute stores the locations and frames them on the map. Unless a
 * calculation is already running, it connects to the "/calc" namespace, emits the locations and
 * shows a progress dialog, which "progress" messages update. CalculateCallback handles the reply:
 * it saves the reordered route, directions and totals, clears the dirty setting, and plots the
 * decoded polylines and places. When no recalculation is pending, OnStart instead replays the
 * stored route from the database.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Gms.Maps.Model;
using Android.Net;
using Android.Net.Wifi;
using Android.Content.Res;
using Android.Widget;
using Android.App;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SocketIOClient;
using SocketIOClient.Messages;
using Xamarin.ActionbarSherlockBinding.App;

namespace GallaZa
{
	public class ResultTabsFragment : SherlockFragment
	{
		/// <summary>
		/// Purple at alpha 127 out of 255, so route lines are drawn about half transparent.
		/// </summary>
		private readonly Color _halfPurple;
		/// <summary>
		/// Tab tag of the map tab, also used to find its child fragment and to check which tab is
		/// showing.
		/// </summary>
		private static readonly string MapResultsName = "mapResults";
		private static readonly string DirectionsName = "directions";
		private static readonly string ProgressFragmentName = "progressFragment";

		private FragmentTabHost _tabHost;

		private IEnumerable<Location> _locations;

		public Client SocketIo { get; set; }

		public IEndPointClient SocketNamespace { get; private set; }

		/// <summary>
		/// True from the moment a request is emitted, or a running one is taken over in OnAttach,
		/// until OnCalculationAttemptFinished runs; CalculateRoute will not start a second request
		/// while it is set.
		/// </summary>
		public bool PerformingCalculation { get; private set; }

		/// <summary>
		/// Set by the constructor, so it refers to the most recently constructed fragment; the
		/// socket callbacks use it to show alerts.
		/// </summary>
		public static ResultTabsFragment Instance { get; private set; }

		public ResultTabsFragment()
		{
			Instance = this;
			var halfPurple = Color.Purple;
			halfPurple.A = 127;
			_halfPurple = halfPurple;
		}

		private MainActivity MainActivity
		{
			get { return Activity as MainActivity; }
		}

		private DatabaseActivity DatabaseActivity
		{
			get { return Activity as DatabaseActivity; }
		}

		private MapResultsFragment MapResultsFragment
		{
			get { return this.FindChildFragmentByTag<MapResultsFragment>(MapResultsName); }
		}

		private ProgressFragment ProgressFragment
		{
			get { return this.FindChildFragmentByTag<ProgressFragment>(ProgressFragmentName); }
		}

		private IEnumerable<Place> Places
		{
			// Built lazily from _locations on each read, so it reflects whatever list
			// CalculateRoute stored last.
			get { return _locations.Select(l => l.ToResolvedPlace().ToPlace()); }
		}

		/// <summary>
		/// Serialised as { locations: { start, extra } }, with the first location as start and all
		/// others as extra; First() throws if _locations is empty.
		/// </summary>
		private object LocationsRequest
		{
			get
			{
				return new
				{
					locations = new
					{
						start = _locations.First(),
						extra = _locations.Skip(1)
					}
				};
			}
		}

		/// <summary>
		/// The task completes only if Opened fires after this read; PerformCalculation pairs it
		/// with a timeout rather than awaiting it alone.
		/// </summary>
		private Task SocketIsConnected
		{
			get
			{
				// Each read attaches an Opened handler that removes itself when the socket opens.
				var tcs = new TaskCompletionSource<bool>();
				var socketIo = SocketIo;
				EventHandler opened = null;

				opened = (sender, e) =>
				{
					socketIo.Opened -= opened;
					tcs.TrySetResult(true);
				};
				socketIo.Opened += opened;

				return tcs.Task;
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The tab host is the root view; its content frame is realTabContent and its fragments
			// live in the child manager, which is how the FindChildFragmentByTag lookups above
			// find them.
			_tabHost = inflater.Inflate(Resource.Layout.tab_results, container, false).JavaCast<FragmentTabHost>();

			_tabHost.Setup(Activity, ChildFragmentManager, Resource.Id.realTabContent);

			_tabHost.AddTab(_tabHost.NewTabSpec(MapResultsName).SetIndicator("Map", Resources.GetDrawable(Resource.Drawable.map)), Java.Lang.Class.FromType(typeof(MapResultsFragment)), savedInstanceState);
			_tabHost.AddTab(_tabHost.NewTabSpec(DirectionsName).SetIndicator("Directions", Resources.GetDrawable(Resource.Drawable.directions)), Java.Lang.Class.FromType(typeof(DirectionsFragment)), savedInstanceState);

			return _tabHost;
		}

		/// <summary>
		/// Returns true only when the action ran at once. When forceTab is set and another tab is
		/// showing, the action is deferred to the fragment's next Started event and the tab is
		/// switched, so the result is false. It is also false if the fragment is missing or
		/// anything throws.
		/// </summary>
		private bool PerformMapResultsFragmentAction(Action<MapResultsFragment> action, bool forceTab = true)
		{
			bool actionPerformed = false;

			try
			{
				var mapResultsFragment = MapResultsFragment;

				if (_tabHost != null && mapResultsFragment != null)
				{
					if (forceTab && _tabHost.CurrentTabTag != MapResultsName)
					{
						EventHandler changeHandler = null;

						// The handler removes itself before running, so one tab switch runs the
						// action once.
						changeHandler = (sender, e) =>
						{
							mapResultsFragment.Started -= changeHandler;

							action(mapResultsFragment);
						};

						mapResultsFragment.Started += changeHandler;

						_tabHost.SetCurrentTabByTag(MapResultsName);
					}
					else
					{
						action(mapResultsFragment);

						actionPerformed = true;
					}
				}
			}
			catch
			{ }

			return actionPerformed;
		}

		public override void OnAttach(Activity activity)
		{
			base.OnAttach(activity);

			// A tablet-landscape hand-off takes the state from ResultsActivity; otherwise the
			// state comes from the instance retained across a configuration change. A state with a
			// socket means a calculation was in flight, so its socket and namespace are adopted
			// instead of opening new ones.
			var container = Activity.Intent.GetBooleanExtra("fromTabletLandscape", false) ? new JavaContainer<ResultsRuntimeState>(ResultsActivity.FromTabletLandscapeRuntime) : Activity.LastCustomNonConfigurationInstance as JavaContainer<ResultsRuntimeState>;

			if (container != null && container.Data != null && container.Data.SocketIo != null)
			{
				PerformingCalculation = true;
				SocketIo = container.Data.SocketIo;
				SocketNamespace = container.Data.SocketNamespace;

				Activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
			}
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);

			InitialiseActivity();
		}

		private async void InitialiseActivity()
		{
			// Only when no single place was requested and the database marks the route dirty (out
			// of date) is a new calculation started or resumed; otherwise the stored route is
			// shown by CheckForCalculatedRoute.
			if (string.IsNullOrEmpty(Activity.Intent.GetStringExtra("place")) && await DatabaseActivity.Database.DirtySetting)
			{
				if (SocketIo == null)
				{
					InitialiseConnection();
				}

				var locationsJson = Activity.Intent.GetStringExtra("locations");

				if (!string.IsNullOrEmpty(locationsJson))
				{
					CalculateRoute(JsonConvert.DeserializeObject<List<Location>>(locationsJson));
				}
				else if (Activity.Intent.GetBooleanExtra("fromTabletLandscape", false))
				{
					var progressFragment = new ProgressFragment();

					progressFragment.Show(ChildFragmentManager, ProgressFragmentName);
					
					Activity.Intent.RemoveExtra("fromTabletLandscape");
				}
			}

			// Removes a progress dialog left from an earlier instance when nothing is being
			// calculated any more.
			if (!PerformingCalculation && ProgressFragment != null)
			{
				ProgressFragment.Dismiss();
			}
		}

		private async void ViewCalculatedRoute()
		{
			try
			{
				var database = DatabaseActivity.Database;

				// Both database reads are started before either is awaited, so they can run
				// together.
				var locationsTask = database.CurrentLocations;
				var linePointsTask = database.AllLinePoints;

				var places = await Task.Run(async () => (from l in await locationsTask select l.ToResolvedPlace().ToPlace()).ToArray());

				await Task.Run(() => _locations = places.Select(p => p.ToLocation()).ToArray());

				MoveCameraBoundsToLocations();

				bool forceTab = true;

				if (Activity != null)
				{
					await Task.Run(async () =>
					{
						var linesPointsGroups = from lps in await linePointsTask group lps by lps.LineNumber;

						foreach (var lpg in linesPointsGroups)
						{
							var linePoints = from lp in lpg select new LatLng(lp.Latitude, lp.Longitude);
							var polyOption = StylePolyOption(new PolylineOptions().Add(linePoints.ToArray()));

							// Once a polyline is plotted directly, forceTab turns false and later
							// plots skip the tab check. Example: if the map tab is already
							// showing, the first call returns true and forceTab becomes false.
							Activity.RunOnUiThread(() => forceTab = !PerformMapResultsFragmentAction(f => f.PlotPolyline(polyOption), forceTab));
						}
					});
				}

				PerformMapResultsFragmentAction(f => f.PlotPlaces(places), forceTab);

				// Without a MainActivity host, a collection is forced after the plotting.
				if (MainActivity == null)
				{
					GC.Collect();
				}
			}
			catch
			{ }
		}

		public override void OnStart()
		{
			base.OnStart();

			if (ProgressFragment != null)
			{
				// Restores the last reported percentage onto a recreated progress dialog after a
				// configuration change.
				var container = Activity.LastCustomNonConfigurationInstance as JavaContainer<ResultsRuntimeState>;

				if (container != null && container.Data != null && container.Data.SocketIo != null)
				{
					ProgressFragment.Percentage = container.Data.Percentage;
				}
			}

			CheckForCalculatedRoute();
		}

		private async void CheckForCalculatedRoute()
		{
			// The complement of the check in InitialiseActivity: with no place requested and a
			// clean route, the saved result is shown.
			if (string.IsNullOrEmpty(Activity.Intent.GetStringExtra("place")) && !(await DatabaseActivity.Database.DirtySetting))
			{
				ViewCalculatedRoute();
			}
		}

		public void ClearMap()
		{
			PerformMapResultsFragmentAction(f => f.ClearMap());
		}

		public void ShowPlace(Place place, int index)
		{
			PerformMapResultsFragmentAction(f => f.ShowPlace(place, index, true), true);
		}

		private void MoveCameraBoundsToLocations()
		{
			PerformMapResultsFragmentAction(f => f.MoveCameraBounds(_locations));
		}

		public void CalculateRoute(IEnumerable<Location> locations)
		{
			// Stored before framing the camera, since MoveCameraBoundsToLocations reads
			// _locations.
			_locations = locations;

			MoveCameraBoundsToLocations();

			if (!PerformingCalculation)
			{
				PerformCalculation();
			}
		}

		private void OnCalculationAttemptFinished()
		{
			// Runs on both success and failure; clearing the flag lets CalculateRoute start a new
			// request.
			PerformingCalculation = false;

			if (ProgressFragment.Instance != null)
			{
				ProgressFragment.Instance.Dismiss();
			}

			if (Activity != null && Activity.Window != null)
			{
				// The window flag is cleared on the UI thread because this can be reached from
				// socket callbacks.
				Activity.RunOnUiThread(() =>
				{
					try
					{
						Activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
					}
					catch
					{ }
				});
			}
		}

		private PolylineOptions StylePolyOption(PolylineOptions polyOption)
		{
			polyOption.InvokeWidth(8);
			polyOption.InvokeColor((int)_halfPurple);

			return polyOption;
		}

		private async void CalculateCallback(dynamic data, DataAccess database, Resources resources)
		{
			try
			{
				OnCalculationAttemptFinished();

				// The server answers with a JSON string as the first argument; status "OK" means a
				// route, and other values map to a message.
				JObject result = JObject.Parse(data.Args[0] as string);

				string status = result["status"].ToString();

				if (status != "OK")
				{
					string message;

					switch (status)
					{
						case "ZERO_RESULTS":
							message = resources.GetString(Resource.String.noPossibleRoutes);
							break;
						case "TOO_COMPLEX":
							message = resources.GetString(Resource.String.routeTooComplex);
							break;
						default:
							message = string.Format(resources.GetString(Resource.String.badRequest), status);
							break;
					}

					if (Instance != null)
					{
						Instance.ShowAlert(resources.GetString(Resource.String.noPossibleRoutesTitle), message);
					}
				}
				else
				{
					var places = Places.ToArray();
					// route holds indexes into places in visiting order and is cut to the number
					// of places. For example, [0,2,1] over places A, B, C later gives A, C, B.
					var route = result["route"].Select(l => l.Value<int>()).Take(places.Length).ToArray();
					var directions = result["directions"].ToString();
	
					var copyrights = from c in result["copyrights"] select string.Format("<li>{0}</li>", c.ToString());
					var copyrightsStr = copyrights.Aggregate(string.Empty, (x, y) => x + y);
					var miles = result["miles"].Value<double>();
					var minutes = result["minutes"].Value<double>();

					var reIndexTask = database.ReIndexCurrentLocations(route);
					var directionsTask = database.SetSetting(Settings.Directions, directions);
					var copyrightsTask = database.SetSetting(Settings.Copyrights, copyrightsStr);
					var milesTask = database.SetSetting(Settings.Miles, miles);
					var minutesTask = database.SetSetting(Settings.Minutes, minutes);
					var dirtyTask = database.SetSetting(Settings.Dirty, false);

					// Null tasks are filtered out before waiting.
					await Task.WhenAll(new[] { reIndexTask, directionsTask, copyrightsTask, milesTask, minutesTask, dirtyTask }.Where(t => t != null));

					int credits = await database.CreditsSetting;
					// One credit per leg is charged: 4 places give 3 legs, so credits drop by 3.
					credits -= places.Length - 1;

					await database.SetSetting(Settings.Credits, credits);

					if (MapResultsFragment.Instance != null && MapResultsFragment.Instance.Activity != null)
					{
						MapResultsFragment.Instance.Activity.RunOnUiThread(() => { if (MainActivity != null) MainActivity.ReIndexCurrentLocations(route); });
					}

					var routeLines = new List<PolylineOptions>();

					foreach (var polyline in result["polylines"])
					{
						var points = DecodePolylinePoints(polyline.ToString()).ToArray();
						var polyOption = new PolylineOptions().Add(points);
					
						routeLines.Add(StylePolyOption(polyOption));

						if (MapResultsFragment.Instance != null && MapResultsFragment.Instance.Activity != null)
						{
							MapResultsFragment.Instance.Activity.RunOnUiThread(() => MapResultsFragment.Instance.PlotPolyline(polyOption));
						}
					}

					var storeRouteLinesTask = database.StoreRouteLines(routeLines);

					if (MapResultsFragment.Instance != null && MapResultsFragment.Instance.Activity != null)
					{
						// The places are reordered by route so the plotted order matches the
						// visiting order.
						places = route.Select(l => places[l]).ToArray();
						MapResultsFragment.Instance.Activity.RunOnUiThread(() => MapResultsFragment.Instance.PlotPlaces(places));
					}

					await storeRouteLinesTask;
				}

				GC.Collect();
			}
			catch
			{ }
		}

		private void ProgressMessage(IMessage data)
		{
			if (ProgressFragment.Instance != null && ProgressFragment.Instance.Activity != null)
			{
				string value = data.Json.Args[0] as string;
				// A text such as "42.7%" loses its "%", is parsed with the invariant culture and
				// rounded by Convert.ToInt32 to 43; exact halves round to even, so 42.5 gives 42.
				int progressValue = Convert.ToInt32(Convert.ToDouble(value.Replace("%", string.Empty), System.Globalization.CultureInfo.InvariantCulture));

				ProgressFragment.Instance.Activity.RunOnUiThread(() => { ProgressFragment.Instance.Percentage = progressValue; });
			}
		}

		private void InitialiseConnection()
		{
			var headers = new NameValueCollection();

			var packageInfo = Activity.PackageManager.GetPackageInfo(Activity.PackageName, PackageInfoFlags.MatchDefaultOnly);
			string referer = new UriBuilder { Scheme = System.Uri.UriSchemeHttp, Host = "www.journeycalc.example" }.ToString();

			headers.Add("Referer", referer);
			headers.Add("User-Agent", string.Format("{0}/{1} (Google Play) Android ({2}; {3}; {4})", packageInfo.ApplicationInfo.NonLocalizedLabel.ToString(), packageInfo.VersionName, global::Android.OS.Build.VERSION.Release, global::Android.OS.Build.Manufacturer, global::Android.OS.Build.Model));

			// The handlers are detached before disposing so the old socket cannot report errors
			// through SharedErrorHandler.
			if (SocketIo != null)
			{
				SocketIo.Error -= SocketErrorHandler;
				SocketIo.SocketConnectionClosed -= SocketClosedHandler;
				SocketIo.Dispose();
			}

			// An environment variable can override the server address; otherwise the Referer
			// address is used.
			SocketIo = new Client(System.Environment.GetEnvironmentVariable("GALLAZA_CALC_SERVER") ?? referer, headers);
			SocketIo.Error += SocketErrorHandler;
			SocketIo.SocketConnectionClosed += SocketClosedHandler;

			SocketNamespace = SocketIo.Connect("/calc");
			SocketNamespace.On("progress", ProgressMessage);
		}

		private void SharedErrorHandler()
		{
			// Errors and closes are reported only while a calculation is pending; otherwise they
			// are ignored.
			if (PerformingCalculation)
			{
				OnCalculationAttemptFinished();

				if (Instance != null)
				{
					Instance.ShowAlert(Instance.Resources.GetString(Resource.String.noInternetTitle), Instance.Resources.GetString(Resource.String.noInternetCalculating));
				}
			}
		}

		private void SocketErrorHandler(object sender, SuperSocket.ClientEngine.ErrorEventArgs e)
		{
			SharedErrorHandler();
		}

		private void SocketClosedHandler(object sender, EventArgs e)
		{
			SharedErrorHandler();
		}

		private async void PerformCalculation()
		{
			try
			{
				// A new connection is made only when there is none or the existing one is neither
				// open nor still connecting, so a socket adopted in OnAttach is reused.
				if (SocketIo == null || (!SocketIo.IsConnected && SocketIo.ReadyState != WebSocket4Net.WebSocketState.Connecting))
				{
					InitialiseConnection();
				}

				if (SocketIo.ReadyState == WebSocket4Net.WebSocketState.Connecting)
				{
					// Waits for Opened or for 5000 ms, whichever comes first; IsConnected below
					// decides the result either way.
					await Task.WhenAny(SocketIsConnected, Task.Delay(5000));
				}

				if (SocketIo.IsConnected)
				{
					PerformingCalculation = true;

					var database = DatabaseActivity.Database;
					var resources = Resources;

					// The database and resources are captured now, because the callback may run
					// after this fragment loses its activity.
					SocketNamespace.Emit("calc", LocationsRequest, data => CalculateCallback(data, database, resources));

					var progressFragment = new ProgressFragment();

					progressFragment.Show(ChildFragmentManager, ProgressFragmentName);

					if (Activity != null)
					{
						Activity.RunOnUiThread(ClearMap);

						Activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
					}
				}
				else
				{
					this.ShowAlert(Resources.GetString(Resource.String.noInternetTitle), Resources.GetString(Resource.String.noInternetRetry));
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Decodes the encoded polyline format: each coordinate is a run of characters minus 63,
		/// with 5 data bits each and bit 32 marking that more follow. The low bit of the sum gives
		/// the sign, and each value is a delta added to the previous one, in units of 1e-5 degrees.
		/// </summary>
		private static List<LatLng> DecodePolylinePoints(string encodedPoints)
		{
			// No points were encoded, so the line has none.
			if (encodedPoints == null || encodedPoints == string.Empty)
				return new List<LatLng>();

			var poly = new List<LatLng>();

			var polylinechars = encodedPoints.ToCharArray();

			int index = 0;
			int currentLat = 0;
			int currentLng = 0;

			try
			{
				while (index < polylinechars.Length)
				{
					// calculate next lat
					int sum = 0;
					int shifter = 0;

					int next5Bits;

					do
					{
						// Example: '?' gives 0, '@' gives 1 and 'A' gives 2, so "??" decodes to
						// the single point (0, 0).
						next5Bits = polylinechars[index++] - 63;

						sum |= (next5Bits & 31) << shifter;

						shifter += 5;
					} while (next5Bits >= 32 && index < polylinechars.Length);

					// Stops when the latitude used up the last character, since no longitude
					// remains to pair with it.
					if (index >= polylinechars.Length)
						break;

					// An even sum is halved; an odd sum is halved and inverted, so 1 gives -1 and
					// 2 gives 1, meaning -0.00001 and 0.00001 degrees.
					currentLat += (sum & 1) != 1 ? sum >> 1 : ~(sum >> 1);

					// calculate next lon
					sum = 0;
					shifter = 0;

					do
					{
						next5Bits = polylinechars[index++] - 63;

						sum |= (next5Bits & 31) << shifter;

						shifter += 5;
					} while (next5Bits >= 32 && index < polylinechars.Length);

					// Unlike the latitude check, a longitude ending exactly on the last character
					// is kept; only one still flagged to continue is dropped.
					if (index >= polylinechars.Length && next5Bits >= 32)
						break;

					currentLng += (sum & 1) != 1 ? sum >> 1 : ~(sum >> 1);

					poly.Add(new LatLng(Convert.ToDouble(currentLat) / 100000.0, Convert.ToDouble(currentLng) / 100000.0));
				}
			}
			catch
			{ }

			return poly;
		}
	}
}
