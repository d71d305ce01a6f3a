/*
 * Address field that suggests places as the user types and reports the place picked from the list.
 * Each edit clears the selection, stamps the current UTC ticks and starts a delayed lookup. The
 * lookup goes ahead only if no later edit or pick has replaced that stamp, so rapid typing sends
 * one request after the pause. Results replace the drop-down adapter, and a search icon shows
 * while a request is in progress.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace GallaZa
{
    public class AutoPlacesTextView : AutoCompleteTextView
    {
        private readonly PlacesResolver _resolver;
        private Place _selectedPlace;
        private long TextChangedTicks { get; set; }

        public event EventHandler SelectedPlaceChanged;

        public AutoPlacesTextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Adapter = new ArrayAdapter(Context, Android.Resource.Layout.SimpleDropDownItem1Line);
            _resolver = new PlacesResolver(Context);

            ItemClick += ItemClickHandler;
            TextChanged += TextChangedHandler;
        }

        public Place SelectedPlace
        {
            get { return _selectedPlace; }

            private set
            {
                // SelectedPlaceChanged is raised only when the reference actually changes, so
                // clearing an already empty selection on every keystroke stays silent.
                if (object.ReferenceEquals(SelectedPlace, value))
                    return;

                _selectedPlace = value;
                if (SelectedPlaceChanged != null) SelectedPlaceChanged(this, EventArgs.Empty);
            }
        }

        private void ItemClickHandler(object sender, AdapterView.ItemClickEventArgs e)
        {
            SelectedPlace = Adapter.GetItem(e.Position) as Place;
            // Re-stamping here makes any lookup still waiting from an earlier text change see a
            // different stamp and stop.
            TextChangedTicks = DateTime.UtcNow.Ticks;
        }

        private void TextChangedHandler(object sender, TextChangedEventArgs e)
        {
            SelectedPlace = null;
            TextChangedTicks = DateTime.UtcNow.Ticks;
            ShowSuggestions(e.Text.ToString(), TextChangedTicks);
        }

        private async void ShowSuggestions(string address, long textChangedTicks)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(address))
                {
                    // Short input waits longer: "abc" waits 1300 ms and "abcd" 650 ms. Typing
                    // another letter during the wait changes the stamp, so this call returns at
                    // the next check.
                    await Task.Delay(address.Length <= 3 ? 1300 : 650);

                    if (textChangedTicks != TextChangedTicks)
                        return;

                    SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.abc_textfield_search_default_mtrl_alpha, 0);
                    var autocomplete = await _resolver.Autocomplete(address);
                    // A result that a newer edit or pick has outdated is dropped too.
                    if (autocomplete != null && textChangedTicks == TextChangedTicks)
                    {
                        var adapter = new ArrayAdapter(Context, Android.Resource.Layout.SimpleDropDownItem1Line, autocomplete.ToList());
                        Adapter = adapter;
                        adapter.NotifyDataSetChanged();
                    }

                    SetCompoundDrawablesWithIntrinsicBounds(0, 0, 0, 0);
                }
            }
            catch (Exception)
            {
                // This fails when the Fragment is killed (or the user presses on back and an autocomplete is pending)
            }
        }
    }
}
