/*
 * Hosts the address, contacts, recents and favourites fragments as tabs in a FragmentTabHost and
 * links them to the parent LocationFragment. The last tab the user chose is kept on
 * LocationFragment.SelectedLocationsTab and restored when the view is built. ContactSelected
 * stores a contact and switches to the address tab, where AddressFragment reads the contact once
 * through SelectedContact. PlaceSelected passes a non-null place on to LocationFragment.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Gms.Maps.Model;
using Xamarin.ActionbarSherlockBinding.App;
using Android.Runtime;


using Android.Support.V4.App;
using Java.Lang;
using System;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace GallaZa
{
    public class LocationTabsFragment : SherlockFragment
    {
        private static readonly string AddressName = "address";
        private static readonly string ContactsName = "contacts";
        private static readonly string RecentsName = "recents";
        private static readonly string FavouritesName = "favourites";

        /// <summary>
        /// Contact waiting for AddressFragment to pick it up; Item2 becomes the address box text.
        /// </summary>
        private Tuple<string, string> _selectedContact;

        /// <summary>
        /// Reading returns the pending contact and clears it, so each contact is used once.
        /// </summary>
        public Tuple<string, string> SelectedContact { get { var contact = _selectedContact; _selectedContact = null; return contact; } }

        private MainActivity MainActivity { get { return this.Activity as MainActivity; } }
        private LocationFragment LocationFragment { get { return this.ParentFragment as LocationFragment; } }
        /// <summary>
        /// Found by tag among the child fragments, so it is null until the address tab's fragment
        /// has been created.
        /// </summary>
        private AddressFragment AddressFragment { get { return this.FindChildFragmentByTag <AddressFragment> (AddressName); } }

        private FragmentTabHost _tabHost;

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _tabHost = inflater.Inflate (Resource.Layout.LocationTabs, container, false).JavaCast <FragmentTabHost> ();
            // Setup binds the tabs to the child fragment manager and the content container; it
            // must come before AddTab.
            _tabHost.Setup(this.Activity, this.ChildFragmentManager, Resource.Id.realTabContent);

            _tabHost.AddTab(_tabHost.NewTabSpec(AddressName).SetIndicator("Address", this.Resources.GetDrawable (Resource.Drawable.ic_action_place)), Class.FromType(typeof(AddressFragment)), savedInstanceState);
            _tabHost.AddTab(_tabHost.NewTabSpec(ContactsName).SetIndicator("Contacts", Resources.GetDrawable(Resource.Drawable.ic_action_contact)), Class.FromType(typeof(ContactsFragment)), savedInstanceState);
            _tabHost.AddTab(_tabHost.NewTabSpec(RecentsName).SetIndicator("Recents", Resources.GetDrawable(Resource.Drawable.ic_action_recent)), Class.FromType(typeof(RecentsFragment)), savedInstanceState);
            _tabHost.AddTab(_tabHost.NewTabSpec(FavouritesName).SetIndicator("Favourites", Resources.GetDrawable(Resource.Drawable.ic_action_favourite)), Class.FromType(typeof(FavouritesFragment)), savedInstanceState);

            // Opens whichever tab LocationFragment last recorded.
            _tabHost.SetCurrentTabByTag(this.LocationFragment.SelectedLocationsTab);

            return _tabHost;
        }

        public override void OnActivityCreated (Bundle savedInstanceState)
        {
            base.OnActivityCreated (savedInstanceState);

            // Rebuilds the options menu now that the activity exists.
            Activity.SupportInvalidateOptionsMenu ();
        }

        public override void OnResume()
        {
            base.OnResume();

            // The handler is attached only while the fragment is resumed.
            _tabHost.TabChanged += TabChangedHandler;
        }

        private void TabChangedHandler (object sender, TabHost.TabChangeEventArgs e)
        {
            // A switch made by ContactSelected happens while _selectedContact is set, so it does
            // not overwrite the user's saved tab.
            if (_selectedContact == null)
            {
                this.LocationFragment.SelectedLocationsTab = _tabHost.CurrentTabTag;
            }
        }

        public override void OnPause()
        {
            base.OnPause();

            _tabHost.TabChanged -= TabChangedHandler;
        }

        /// <summary>
        /// A null place is dropped here, so callers can pass one without checking.
        /// </summary>
        public async Task PlaceSelected (Place place)
        {
            if (place != null)
                await LocationFragment.SetSelectedPlace (place, true);
        }

        public void ContactSelected (Tuple<string, string> contact)
        {
            _selectedContact = contact;
            // The contact is stored before the switch, so the check in TabChangedHandler and the
            // address tab can both see it.
            _tabHost.SetCurrentTabByTag (AddressName);
        }
    }
}
