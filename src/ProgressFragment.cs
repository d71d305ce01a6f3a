/*
 * Non-cancelable dialog that shows a percentage as text and as a progress bar. Each constructed
 * instance becomes the static Instance, which other code reads to get the current percentage. The
 * value is kept in a field, so it can be set before the dialog exists and is pushed to the views
 * in OnStart.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Widget;

namespace GallaZa
{
    public class ProgressFragment : Android.Support.V4.App.DialogFragment
    {
        private int _percentage;

        public ProgressFragment()
        {
            Instance = this;
        }

        public static ProgressFragment Instance { get; private set; }

        /// <summary>
        /// Setting before the dialog exists only stores the value, which OnStart then shows; views
        /// update once Dialog is non-null.
        /// </summary>
        public int Percentage
        {
            get { return _percentage; }
            set
            {
                _percentage = value;
                if (Dialog != null)
                {
                    Dialog.FindViewById<TextView>(Resource.Id.PercentageText).Text = string.Format("{0}%", Percentage);
                    Dialog.FindViewById<ProgressBar>(Resource.Id.ProgressBar).Progress = Percentage;
                }
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Neither the back key nor a touch outside dismisses it, so it stays until it is
            // dismissed from code.
            Cancelable = false;
            var builder = new AlertDialog.Builder(Activity);
            builder.SetView(Activity.LayoutInflater.Inflate(Resource.Layout.ProgressDialogContent, null));
            var result = builder.Create();
            result.SetCanceledOnTouchOutside(false);
            return result;
        }

        public override void OnStart()
        {
            base.OnStart();
            Percentage = _percentage;
        }
    }
}
