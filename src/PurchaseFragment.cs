/*
 * Shows a dialog listing the hosting MainActivity's ProductList through ProductsAdapter, with each
 * row giving a pack's description and price. Tapping a row passes its position to
 * MainActivity.PurchaseProduct, and Cancel just closes the dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Android.OS;

namespace GallaZa
{
    public class PurchaseFragment : Android.Support.V4.App.DialogFragment
    {
        private MainActivity MainActivity
        {
            get
            {
                return this.Activity as MainActivity;
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new AlertDialog.Builder(this.Activity)
                .SetTitle(Resource.String.purchase_location_packs)
                .SetAdapter(new ProductsAdapter(this.Activity, this.MainActivity.ProductList), (s, e) =>
                {
                    // e.Which is the row position, which equals the ProductList index because the
                    // adapter wraps that same list.
                    this.MainActivity.PurchaseProduct(e.Which);
                })
                .SetNegativeButton(Android.Resource.String.Cancel, (s, e) => { })
                .Create();
        }
    }

    public class ProductsAdapter : ContextAdapter<ProductInfo>
    {
        public ProductsAdapter(Activity context, System.Collections.Generic.IEnumerable<ProductInfo> products) 
            : base(context, products)
        {
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled view is reused when one is offered. If the view is not a TwoLineListItem,
            // the cast yields null and null is returned.
            var view = (convertView ?? (this.Context.LayoutInflater.Inflate(Resource.Layout.product_list_item, null))) as TwoLineListItem;
            var item = this[position];

            if (view != null)
            {
                // A missing item shows blank text rather than throwing.
                view.Text1.Text = item == null ? string.Empty : item.description;
                view.Text2.Text = item == null ? string.Empty : item.price;
            }

            return view;
        }
    }
}
