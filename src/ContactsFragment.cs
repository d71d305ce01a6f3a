/*
 * Lists address-book contacts with a complete preferred postal address and passes the tapped
 * contact's name-and-address pair to the enclosing tabs fragment. Loading starts on creation:
 * permission is requested first, then the query and adapter construction run on a worker thread,
 * and the adapter is attached when that finishes.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.App;
using System;
using System.Threading.Tasks;
using System.Linq;
using Android.Gms.Maps.Model;
using Xamarin.Contacts;
using Android.Views.InputMethods;
using Android.Support.V4.View;
using Android.Content.PM;
using Android.Graphics;

namespace GallaZa
{
	public class ContactsFragment : SherlockListFragment
	{
		/// <summary>
		/// Null unless the parent fragment is a LocationTabsFragment.
		/// </summary>
		private LocationTabsFragment LocationTabsFragment
		{
			get
			{
				return ParentFragment as LocationTabsFragment;
			}
		}

		public ContactsFragment()
		{
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			LoadContacts();
		}

		public override void OnListItemClick(ListView listView, View view, int position, long id)
		{
			base.OnListItemClick(listView, view, position, id);

			// Reads the pair back from the adapter by position.
			var contactAddress = (ListAdapter as ContactsAdapter).Items.ElementAt(position);
			LocationTabsFragment.ContactSelected(contactAddress);
		}

		private async void LoadContacts()
		{
			var addressBook = new AddressBook(Activity);

			// If permission is refused, no adapter is set and the list stays empty.
			if (await addressBook.RequestPermission())
			{
				var contactsTask = Task.Run<ContactsAdapter>(() =>
				                                             {
					// Contacts missing street, city, region or country are dropped, and the rest
					// are sorted by display name. Postal code is optional and appears in the
					// description only when present.
					return new ContactsAdapter(Activity, from c in addressBook
					                           let addr = c.GetPreferredPhysicalAddress()
					                           where !String.IsNullOrEmpty(addr?.StreetAddress)
					                           where !String.IsNullOrEmpty(addr?.City)
					                           where !String.IsNullOrEmpty(addr?.Region)
					                           where !String.IsNullOrEmpty(addr?.Country)
					                           orderby c.DisplayName
					                           select new Tuple<string, string>(c.DisplayName, addr.ToDescription()));
				});

				ListAdapter = await contactsTask;
			}
		}
	}
}
