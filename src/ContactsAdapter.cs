/*
 * Shows (name, address) pairs as two-line list rows, reusing the recycled row when one is supplied
 * and otherwise inflating the platform's simple two-line item.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace GallaZa
{
	public class ContactsAdapter : ContextAdapter<Tuple<string, string>>
	{
		public ContactsAdapter(Activity context, IEnumerable<Tuple<string, string>> contacts)
			: base(context, contacts)
		{
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var layout = (convertView ?? Context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem2, null)) as TwoLineListItem;
			var match = this[position];

			if (layout != null)
			{
				// A null entry clears both lines, so a recycled row does not keep its old text.
				layout.Text1.Text = match == null ? string.Empty : match.Item1;
				layout.Text2.Text = match == null ? string.Empty : match.Item2;
			}

			return layout;
		}
	}
}
