/*
 * Holds a named point as raw latitude and longitude, and turns it into a ResolvedPlace with a
 * Google Maps LatLng.
 */
using Android.Gms.Maps.Model;

namespace GallaZa
{
	public class Location
	{
		public ResolvedPlace ToResolvedPlace()
		{
			var p = new ResolvedPlace();
			p.Description = name;
			p.Location = new LatLng(lat, lon);
			return p;
		}
		
		#region Wire-up properties
		public string name { get; set; }
		public double lon { get; set; }
		public double lat { get; set; }
		#endregion
	}
}
