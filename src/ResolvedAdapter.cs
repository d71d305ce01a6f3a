/*
 * Lists resolved places in Android's built-in two-line row, with the description on the first line
 * and the location's ToDescription text on the second; a null entry shows two empty lines.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace GallaZa
{
    public class ResolvedAdapter : ContextAdapter<ResolvedPlace>
    {
        public ResolvedAdapter(Activity context, IEnumerable<ResolvedPlace> places)
            : base(context, places) { }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused when one is given; otherwise a new one is inflated without
            // attaching it to a parent.
            var view = convertView ?? Context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem2, null);
            var resolvedPlace = this[position];

            var twoLineListItem = view as TwoLineListItem;
            if (twoLineListItem != null)
            {
                twoLineListItem.Text1.Text = resolvedPlace == null ? string.Empty : resolvedPlace.Description;
                twoLineListItem.Text2.Text = resolvedPlace == null ? string.Empty : resolvedPlace.Location.ToDescription();
            }

            return twoLineListItem;
        }
    }
}
