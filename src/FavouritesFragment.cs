/*
 * Shows favourite locations by giving ResolvedFragment the database's FavouriteLocations task.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace GallaZa
{
    public class FavouritesFragment : ResolvedFragment
    {
        protected override Task<List<DbLocation>> ResolvedLocations
        {
			get { return MainActivity.Database.FavouriteLocations; }
        }
    }
}
