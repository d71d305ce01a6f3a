/*
 * Shows the route results layout in its own activity, which MainActivity opens when no results
 * fragment is in its layout. Going back plays the reverse of the slide animation MainActivity used
 * to open it. FromTabletLandscapeRuntime is a static slot for a ResultsRuntimeState shared across
 * instances.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Xamarin.ActionbarSherlockBinding.App;
using Android.Views.InputMethods;
using Android.Content.PM;
using Android.Views;

namespace GallaZa
{
    [Activity(Label = "GallaZa", Theme = "@style/Theme.Sherlock")]
    public class ResultsActivity : DatabaseActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Results);
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();

            // Set after base.OnBackPressed, so it replaces the transition for the finish that call
            // started.
            OverridePendingTransition(Resource.Animation.left_in, Resource.Animation.right_out);
        }

        public static ResultsRuntimeState FromTabletLandscapeRuntime { get; set; }
    }
}
