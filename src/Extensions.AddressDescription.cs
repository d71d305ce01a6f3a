/*
 * Joins a contact address's non-empty parts, street through country, with commas, so empty parts
 * leave no doubled separators.
 */
using System;
using Xamarin.Contacts;
using System.Linq;

namespace GallaZa
{
	public static partial class Extensions
	{
		public static string ToDescription(this Address address)
		{
			var fields = new[] { address.StreetAddress, address.City, address.Region, address.PostalCode, address.Country };
			return String.Join(", ", from field in fields where !String.IsNullOrEmpty(field) select field);
		}
	}
}
