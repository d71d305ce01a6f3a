/*
 * Serves as the base for integer preferences edited in a dialog, where subclasses supply the
 * layout and the default. Subclasses edit the protected _value, which starts from the last
 * committed value, and only a positive close commits and persists it.
 */
using System;
using Android.Content;
using Android.Preferences;
using Android.Content.Res;

namespace GallaZa
{
	public abstract class NumberPreference : DialogPreference
	{
		protected int _value;
		private int _defaultValue;
		
		public NumberPreference (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
			Initialise ();
		}
		
		public NumberPreference (Context context, Android.Util.IAttributeSet attrs) : base (context, attrs)
		{
			Initialise ();
		}
		
		protected override Android.Views.View OnCreateDialogView ()
		{
			// Resets the working value every time the dialog opens, so an edit cancelled earlier
			// does not carry over.
			_value = _defaultValue;
			return base.OnCreateDialogView ();
		}
		
		protected override void OnDialogClosed (bool positiveResult)
		{
			if (positiveResult)
			{
				_defaultValue = _value;
			    PersistInt (_value);
			}
		}
		
		protected override void OnSetInitialValue (bool restorePersistedValue, Java.Lang.Object defaultValue)
		{
			// When restoring, DefaultValue serves only as the fallback if nothing has been
			// persisted yet.
			_defaultValue = restorePersistedValue
			    ? GetPersistedInt (DefaultValue)
			    : Convert.ToInt32 (defaultValue);
			
			PersistInt (_defaultValue);
		}
		
		protected override Java.Lang.Object OnGetDefaultValue (TypedArray a, int index)
		{
		 	return a.GetInteger (index, DefaultValue);
		}
		
	    private void Initialise ()
		{
			DialogLayoutResource = LayoutResourceId;
			SetPositiveButtonText (Android.Resource.String.Ok);
			SetNegativeButtonText (Android.Resource.String.Cancel);
			DialogIcon = null;
		}
		
		protected abstract int DefaultValue { get; }
	    protected abstract int LayoutResourceId { get; }
	}
}
