/*
 * Shows an alert with a title, a message and an OK button, and adds a Cancel button only when a
 * confirm callback is given; OK runs that callback. The constructor stores all three values in
 * static properties, which OnCreateDialog and the OK handler then read. Every instance therefore
 * shares them, the latest construction wins, and one made by the parameterless constructor shows
 * the last values set.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;

namespace GallaZa
{
    public class AlertFragment : Android.Support.V4.App.DialogFragment
    {
        public static string Title { get; private set; }

        public static string Message { get; private set; }

        private static Action Confirm { get; set; }

        public AlertFragment() { }

        public AlertFragment(string title, string message, Action confirm = null)
        {
            Title = title;
            Message = message;
            Confirm = confirm;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var result = new AlertDialog.Builder(Activity)
                .SetTitle(Title)
                .SetMessage(Message)
                .SetPositiveButton(Android.Resource.String.Ok, OkButtonHandler);

            if (Confirm != null)
                result.SetNegativeButton(Android.Resource.String.Cancel, (s, e) => { });

            return result.Create();
        }

        private void OkButtonHandler(object sender, DialogClickEventArgs e)
        {
            if (Confirm != null)
            {
                // Any exception the callback throws is caught and discarded, so none leaves the
                // click handler.
                try
                {
                    Confirm();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
