using System.Threading.Tasks;
using Android.Gms.Maps.Model;

namespace GallaZa
{
    /// <summary>
    /// A place whose coordinates may still be resolving; Location is a task so suggestions can be
    /// shown before lookup finishes.
    /// </summary>
    public class Place : PlaceBase
    {
        public Task<LatLng> Location { get; set; }

        /// <summary>
        /// Blocks until the Location task completes, and throws if it faulted or was never set; a
        /// lookup that found nothing gives null.
        /// </summary>
        public Location ToLocation()
        {
            if (Location.Result == null)
                return null;

            lock (Location.Result)
            {
                var location = new Location();
                location.name = Description;

                location.lon = Location.Result.Longitude;
                location.lat = Location.Result.Latitude;
                return location;
            }
        }
    }
}
