/*
 * Shows places as two-line rows. The row widget is picked by the radio, check and star flags, in
 * that priority, and falls back to the platform's plain two-line item. The title shows at once
 * while the address is awaited and written only if the row still shows that place. A null place
 * gets italic placeholder strings and a hidden checkable control. Toggling a control raises
 * ViewChecked with the row position and its new state.
 */
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace GallaZa
{
	public class LocationsAdapter : ContextAdapter<Place>
	{
		public event EventHandler<EventArgs<Tuple<int, bool>>> ViewChecked;

		private bool _radios;
		private bool _checks;
		private bool _stars;

		public LocationsAdapter(Activity context, IEnumerable<Place> locations, bool radios, bool checks, bool stars)
			: base(context, locations)
		{
			_radios = radios;
			_checks = checks;
			_stars = stars;
		}

		public override int Count
		{
			get
			{
				return base.Count + 1;
			}
		}

		void CheckedChangedHandler(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			if (ViewChecked != null)
				ViewChecked(this, new EventArgs<Tuple<int, bool>>(new Tuple<int, bool>(Convert.ToInt32((sender as View).Tag), e.IsChecked)));
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var resource = _radios ? Resource.Layout.CheckableRadioTwoLineListItem : _checks ? Resource.Layout.CheckableCheckTwoLineListItem : _stars ? Resource.Layout.CheckableStarTwoLineListItem : Android.Resource.Layout.SimpleListItem2;
			var layout = (convertView ?? Context.LayoutInflater.Inflate(resource, null)) as TwoLineListItem;

			layout.Tag = position;

			// save the time 'text2' is set so that if the user scrolls past an item before the address has been resolved, the old address doesn't get shown
			layout.Text2.Tag = DateTime.UtcNow.Ticks;

			var place = this[position];
			var typeface = place == null ? TypefaceStyle.Italic : TypefaceStyle.Normal;
			layout.Text1.SetTypeface(null, typeface);
			layout.Text2.SetTypeface(null, typeface);

			layout.Text1.Text = place == null ? Context.Resources.GetString(Resource.String.CurrentLocation) : place.Description;

			var listItem = layout as CheckableTwoLineListItem;

			if (listItem != null)
			{
				listItem.Checkable.Visibility = place == null ? ViewStates.Gone : ViewStates.Visible;
				// Unsubscribing before subscribing keeps a recycled row from raising the handler
				// more than once.
				listItem.CheckedChange -= CheckedChangedHandler;
				listItem.CheckedChange += CheckedChangedHandler;
			}

			if (place != null)
			{
				SetTextLocation(layout.Text2, place, Convert.ToInt64(layout.Text2.Tag));
			}
			else
			{
				layout.Text2.Text = Context.Resources.GetString(Resource.String.AnyLocation);
			}

			return layout;
		}

		/// <summary>
		/// Async void: the caller does not wait, and lookup failures are swallowed below.
		/// </summary>
		private async static void SetTextLocation(TextView textView, Place place, long viewTicks)
		{
			try
			{
				var location = await place.Location;

				if (location != null && Convert.ToInt64(textView.Tag) == viewTicks) // ensure the view hasn't been reused (scrolled past)
				{
					textView.Text = location.ToDescription();
				}
			}
			catch
			{
				// any failed address lookups shouldn't matter (will just get stale content)
			}
		}
	}
}
