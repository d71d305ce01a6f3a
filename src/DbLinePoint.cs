using SQLite;

namespace GallaZa
{
    /// <summary>
    /// One stored route point; points sharing LineNumber form one line, and ids are assigned on
    /// insert.
    /// </summary>
    public class DbLinePoint
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        // Acts as a "group id" for the points
        public int LineNumber { get; set; }
    }
}
