using Android.Gms.Maps.Model;

namespace GallaZa
{
    /// <summary>
    /// A place with known coordinates, convertible to a Place whose Location task is already
    /// complete.
    /// </summary>
    public class ResolvedPlace : PlaceBase
    {
        public LatLng Location { get; set; }

        public Place ToPlace()
        {
            // Need the ExtensionMethod to annoyingly differentiate
            var place = new Place();
            place.Description = Description;
            // The cast picks the LatLng overload of the extension so the result is a task of
            // LatLng.
            place.Location = ((LatLng)Location).ToCompletedTask();
            return place;
        }
    }
}
