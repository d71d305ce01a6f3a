/*
 * Base list adapter that keeps its own list copy of the given items, with null giving an empty
 * list, and uses each position as the item's id. Subclasses supply GetView.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace GallaZa
{
    public abstract class ContextAdapter<T> : BaseAdapter<T>
    {
        public ContextAdapter(Activity context, IEnumerable<T> items)
        {
            Context = context;
            Items = new List<T>(items ?? new T[0]);
        }

        public override int Count => Items.Count;

        public override long GetItemId(int position) => position;

        public override T this[int index] => Items[index];

        public IList<T> Items { get; private set; }

        protected Activity Context { get; set; }
    }
}
