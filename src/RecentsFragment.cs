/*
 * Shows recent locations by giving ResolvedFragment the database's RecentLocations task.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace GallaZa
{
    public class RecentsFragment : ResolvedFragment
    {
        protected override Task<List<DbLocation>> ResolvedLocations
        {
			get { return MainActivity.Database.RecentLocations; }
        }
    }
}
