/*
 * Place with known coordinates; ToPlace copies its description and passes the coordinates through
 * ToCompletedTask to fill Place's Location task.
 */
using Android.Gms.Maps.Model;

namespace GallaZa
{
    public class ResolvedPlace : PlaceBase
    {
        public LatLng Location { get; set; }

        public Place ToPlace()
        {
            var place = new Place();
            place.Description = Description;
            place.Location = Location.ToCompletedTask();
            return place;
        }
    }
}
