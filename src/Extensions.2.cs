using Android.Gms.Maps.Model;
using System.Globalization;
using System;
using Xamarin.Contacts;
using System.Linq;

namespace GallaZa
{
	public static class Extensions
	{
		public static string ToDescription(this LatLng latlng)
		{
			// Invariant culture keeps a dot as the decimal separator in every locale; five
			// decimals, e.g. "51.50740, -0.12780".
			return string.Format(CultureInfo.InvariantCulture, "{0:N5}, {1:N5}", latlng.Latitude, latlng.Longitude);
		}

		public static string ToDescription(this Address address)
		{
			var fields = new[] { address.StreetAddress, address.City, address.Region, address.PostalCode, address.Country };
			// Empty fields are skipped so no doubled commas appear.
			return String.Join(", ", from field in fields where !String.IsNullOrEmpty(field) select field);
		}
	}
}
