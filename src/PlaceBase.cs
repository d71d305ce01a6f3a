/*
 * Java-visible place whose ToString returns its description, which ArrayAdapter displays.
 */
namespace GallaZa
{
    public class PlaceBase : Java.Lang.Object
    {
        public string Description { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }
}
