/*
 * Setting names as shared string values, each equal to its field name, so every place that reads
 * or writes a setting uses the same text.
 */
namespace GallaZa
{
    public static class Settings
    {
        public static readonly string Version = "Version";
        public static readonly string Credits = "Credits";
        public static readonly string Dirty = "Dirty";
        public static readonly string Directions = "Directions";
        public static readonly string Copyrights = "Copyrights";
        public static readonly string Miles = "Miles";
        public static readonly string Minutes = "Minutes";
    }
}
