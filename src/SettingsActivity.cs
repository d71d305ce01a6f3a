/*
 * Preference screen loaded from the preferences resource that keeps the numRecents and
 * numFavourites values between 10 and 100. The change listener is registered only while the
 * activity is resumed. On each change to those keys it clamps the entered text and writes it back
 * to both the preference and shared storage.
 */
using Xamarin.ActionbarSherlockBinding.App;
using Android.OS;
using Android.Content;
using Android.App;
using Android.Preferences;

namespace GallaZa
{
    [Activity(Label = "GallaZa", Theme="@style/Theme.Sherlock")]
    public class SettingsActivity : SherlockPreferenceActivity, ISharedPreferencesOnSharedPreferenceChangeListener
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.AddPreferencesFromResource(Resource.Xml.preferences);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Registration lasts only while the screen is visible; OnPause removes it.
            this.PreferenceScreen.SharedPreferences.RegisterOnSharedPreferenceChangeListener(this);
        }

        protected override void OnPause()
        {
            base.OnPause();
            this.PreferenceScreen.SharedPreferences.UnregisterOnSharedPreferenceChangeListener(this);
        }

        public void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key)
        {
            if (key == "numRecents" || key == "numFavourites")
            {
                int number;

                var preference = this.FindPreference(key) as EditTextPreference;

                // Unparsable text becomes 50, and numbers are clamped to 10 through 100; for
                // example, "abc" becomes 50, "5" becomes 10 and "250" becomes 100.
                if (!int.TryParse(preference.Text, out number))
                    number = 50;
                else if (number < 10)
                    number = 10;
                else if (number > 100)
                    number = 100;

                // Written back so the edit box shows the corrected value.
                preference.Text = number.ToString();

                var editor = sharedPreferences.Edit();
                editor.PutString(key, preference.Text);
                // If this write raises the callback again, the value is already in range and is
                // stored unchanged.
                editor.Commit();
            }
        }
    }
}
