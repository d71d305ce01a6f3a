/*
 * Puts a depot section before the location list. Row 0 is the depot header, row 1 the depot, row 2
 * the locations header, then come the locations, and a last row that maps to no place. Header rows
 * get a plain text view and are disabled. Other rows use the base two-line rendering, which
 * reaches places through the overridden indexer.
 */
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GallaZa
{
	public class DepotAndLocationsAdapter : LocationsAdapter
	{
		Place _depot;

		public DepotAndLocationsAdapter(Activity context, Place depot, IEnumerable<Place> locations, bool radios, bool checks, bool stars)
			: base(context, locations, radios, checks, stars)
		{
			_depot = depot;
		}

		public IEnumerable<Place> AllLocations
		{
			get
			{
				return new Place[] { _depot }.Union(Items);
			}
		}

		public override int Count
		{
			get
			{
				// Two headers and the depot row are added on top of the base count.
				return base.Count + 2 + 1;
			}
		}

		public override Place this[int position]
		{
			get
			{
				// With two locations, Count is 6: position 3 maps to item 0 (NormalisePosition
				// gives 1, minus 1), position 4 to item 1, and position 5, the last, to null.
				return !IsHeaderPosition(position) && position + 1 != Count
					? IsLocationPosition(position)
						? base[NormalisePosition(position) - 1]
						: _depot
					: null;
			}
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = null;

			if (IsHeaderPosition(position))
			{
				view = convertView is TextView ? convertView : Context.LayoutInflater.Inflate(Resource.Layout.LocationsListHeader, null);
				((TextView) view).Text = Context.Resources.GetString(position == 0 ? Resource.String.LocationsHeaderDepot : Resource.String.LocationsHeaderLocations);
			}
			else
			{
				// A recycled header view is not reused here, so a row never tries to render into a
				// plain text view.
				view = base.GetView(position, convertView is TwoLineListItem ? convertView : null, parent);
			}

			return view;
		}

		public override bool IsEnabled(int position)
		{
			return base.IsEnabled(position) && !IsHeaderPosition(position);
		}

		private bool IsHeaderPosition(int position)
		{
			return position == 0 || position == 2;
		}

		private static bool IsLocationPosition(int position)
		{
			return position > 2;
		}

		public static int NormalisePosition(int position)
		{
			return position - (IsLocationPosition(position) ? 2 : 1);
		}
	}
}
