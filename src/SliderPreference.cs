/*
 * Edits an integer preference with a seek bar in the dialog that the base class builds. The bar
 * and the stored value differ by one. The change handler is attached when the dialog view is
 * created and detached when it closes, so each dialog subscribes once.
 */
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace GallaZa
{
	public class SliderPreference : NumberPreference
	{
		SeekBar _seekBar;

		public SliderPreference (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		
		}

		public SliderPreference (Android.Content.Context context, IAttributeSet attrs) : base (context, attrs)
		{

		}

		protected override int DefaultValue
		{
			get { return 8; }
		}

		protected override int LayoutResourceId
		{
			get { return Resource.Layout.preference_new_slider; }
		}

		protected override View OnCreateDialogView ()
		{
			View layout = base.OnCreateDialogView ();

			_seekBar = layout.FindViewById<SeekBar> (Resource.Id.seekBar);
			// Value 8 shows as progress 7.
			_seekBar.Progress = _value - 1;
			_seekBar.ProgressChanged += ProgressChangedHandler;

			return layout;
		}

		private void ProgressChangedHandler (object sender, SeekBar.ProgressChangedEventArgs e)
		{
			// Progress 0 maps to value 1.
			_value = e.Progress + 1;
		}

		protected override void OnDialogClosed (bool positiveResult)
		{
			// Detach before the base closing logic runs.
			_seekBar.ProgressChanged -= ProgressChangedHandler;

			base.OnDialogClosed (positiveResult);
		}
	}
}
