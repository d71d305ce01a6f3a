// Stand-in for Google Play services maps (Android.Gms.Maps and Android.Gms.Maps.Model): a map that keeps its
// markers, lines and camera and shows them as text; no tiles are drawn.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;

namespace Android.Gms.Maps
{
	public class SupportMapFragment : Fragment
	{
		GoogleMap _map;
		public GoogleMap Map => View == null ? null : _map ?? (_map = new GoogleMap());
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => new MapView(Activity, this);
	}

	class MapView : View
	{
		readonly SupportMapFragment _fragment;
		public MapView(Context context, SupportMapFragment fragment) : base(context) { _fragment = fragment; }
		internal override IEnumerable<string> Render() => _fragment.Map.Render();
	}

	public class GoogleMap : Java.Lang.Object
	{
		readonly List<Marker> _markers = new List<Marker>();
		readonly List<Polyline> _lines = new List<Polyline>();
		string _camera = "none";

		public Marker AddMarker(MarkerOptions options) { var marker = new Marker(options); _markers.Add(marker); return marker; }
		public Polyline AddPolyline(PolylineOptions options) { var line = new Polyline(options.Points.ToList()); _lines.Add(line); return line; }
		public void Clear() { _markers.Clear(); _lines.Clear(); }
		public void MoveCamera(CameraUpdate update) => _camera = update.Description;
		/// <summary>
		/// Moves the camera at once, with no animation, unlike the Maps AnimateCamera.
		/// </summary>
		public void AnimateCamera(CameraUpdate update) => MoveCamera(update);

		internal IEnumerable<string> Render()
		{
			yield return "map: camera " + _camera;
			foreach (var m in _markers)
				yield return "  marker \"" + m.Title + "\"" + (m.Snippet == null ? "" : " (" + m.Snippet + ")") + " " + Format(m.Position);
			foreach (var l in _lines)
				yield return "  line " + l.Points.Count + " points " + (l.Points.Count == 0 ? "" : Format(l.Points.First()) + " to " + Format(l.Points.Last()));
		}

		internal static string Format(LatLng p) => string.Format(CultureInfo.InvariantCulture, "{0:0.#####},{1:0.#####}", p.Latitude, p.Longitude);
	}

	public class CameraUpdate : Java.Lang.Object
	{
		internal CameraUpdate(string description) { Description = description; }
		internal string Description { get; }
	}

	public static class CameraUpdateFactory
	{
		public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate("at " + GoogleMap.Format(latLng) + " zoom " + zoom.ToString(CultureInfo.InvariantCulture));
		/// <summary>
		/// The padding is ignored in this stub, where the Maps camera leaves that many pixels
		/// around the bounds.
		/// </summary>
		public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding) => new CameraUpdate("bounds " + GoogleMap.Format(bounds.Southwest) + " to " + GoogleMap.Format(bounds.Northeast));
	}
}

namespace Android.Gms.Maps.Model
{
	public class LatLng : Java.Lang.Object
	{
		public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
		public double Latitude { get; }
		public double Longitude { get; }
	}

	public class LatLngBounds : Java.Lang.Object
	{
		public LatLngBounds(LatLng southwest, LatLng northeast) { Southwest = southwest; Northeast = northeast; }
		public LatLng Southwest { get; }
		public LatLng Northeast { get; }

		public class Builder : Java.Lang.Object
		{
			readonly List<LatLng> _points = new List<LatLng>();
			public Builder Include(LatLng point) { _points.Add(point); return this; }
			/// <summary>
			/// Takes the plain minimum and maximum of the coordinates; the Maps builder also picks
			/// the narrower longitude span across the 180° meridian, so bounds near it differ.
			/// </summary>
			public LatLngBounds Build() => new LatLngBounds(new LatLng(_points.Min(p => p.Latitude), _points.Min(p => p.Longitude)), new LatLng(_points.Max(p => p.Latitude), _points.Max(p => p.Longitude)));
		}
	}

	public class MarkerOptions : Java.Lang.Object
	{
		public LatLng Position { get; private set; }
		public string Title { get; private set; }
		public string Snippet { get; private set; }
		public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
		public MarkerOptions SetTitle(string title) { Title = title; return this; }
		public MarkerOptions SetSnippet(string snippet) { Snippet = snippet; return this; }
	}

	public class Marker : Java.Lang.Object
	{
		internal Marker(MarkerOptions options) { Position = options.Position; Title = options.Title; Snippet = options.Snippet; }
		public LatLng Position { get; }
		public string Title { get; }
		public string Snippet { get; }
	}

	public class PolylineOptions : Java.Lang.Object
	{
		public IList<LatLng> Points { get; } = new List<LatLng>();
		public float Width { get; private set; }
		public int Color { get; private set; }
		public PolylineOptions Add(params LatLng[] points) { foreach (var p in points) Points.Add(p); return this; }
		public PolylineOptions InvokeWidth(float width) { Width = width; return this; }
		public PolylineOptions InvokeColor(int color) { Color = color; return this; }
	}

	public class Polyline : Java.Lang.Object
	{
		internal Polyline(IList<LatLng> points) { Points = points; }
		public IList<LatLng> Points { get; }
	}
}
