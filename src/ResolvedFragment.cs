/*
 * Base list fragment for lists of resolved locations, with each subclass supplying the query
 * through ResolvedLocations. OnCreate starts an asynchronous load that awaits the locations,
 * converts each DbLocation to a ResolvedPlace and sets the built ResolvedAdapter as the list
 * adapter. A tap takes the matching item from the adapter and passes it, converted with ToPlace,
 * to the parent LocationTabsFragment.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.App;
using System;
using System.Linq;

namespace GallaZa
{
    public abstract class ResolvedFragment : SherlockListFragment
    {
        protected MainActivity MainActivity
        {
            get
            {
                return this.Activity as MainActivity;
            }
        }

        private LocationTabsFragment LocationTabsFragment
        {
            get
            {
                return this.ParentFragment as LocationTabsFragment;
            }
        }

        protected abstract Task<List<DbLocation>> ResolvedLocations { get; }
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.LoadResolved();
        }

        public override void OnListItemClick(ListView listView, Android.Views.View view, int position, long id)
        {
            base.OnListItemClick(listView, view, position, id);
            // The click position indexes the adapter's Items, so it matches the order in which
            // ResolvedLocations returned the rows.
            this.SelectResolvedPlace((this.ListAdapter as ResolvedAdapter).Items[position]);
        }

        private async void SelectResolvedPlace(ResolvedPlace resolvedPlace)
        {
            // A null item is ignored, so a click on a row without a place does nothing.
            if (resolvedPlace != null)
                await this.LocationTabsFragment.PlaceSelected(resolvedPlace.ToPlace());
        }

        private async void LoadResolved()
        {
            /// Get the resolved locations
            var resolvedLocations = await this.ResolvedLocations;

            // The adapter is built on a worker thread; the await resumes on the calling context
            // before ListAdapter is assigned.
            this.ListAdapter = await Task.Run(() => new ResolvedAdapter(this.Activity, resolvedLocations.Select(l => l.ToResolvedPlace())));
        }
    }
}
