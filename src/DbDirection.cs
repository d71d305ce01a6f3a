/*
 * SQLite row storing one direction's text under an auto-incremented integer key.
 */
using SQLite;

namespace GallaZa
{
    public class DbDirection
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Text { get; set; }
    }
}
