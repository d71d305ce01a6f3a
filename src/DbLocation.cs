/*
 * SQLite row for a saved location, holding an auto-assigned id, coordinates and flags. Converting
 * it gives a resolved place with only the description and coordinates, and the id and flags are
 * left behind.
 */
using SQLite;
using Android.Gms.Maps.Model;

namespace GallaZa
{
	public class DbLocation
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }
		public string Description { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public bool IsCurrent { get; set; }
		public int CurrentIndex { get; set; }
		public bool IsRecent { get; set; }
		public bool IsFavourite { get; set; }

		public ResolvedPlace ToResolvedPlace()
		{
			var place = new ResolvedPlace();
			place.Description = Description;
			place.Location = new LatLng(Latitude, Longitude);
			return place;
		}
	}
}
