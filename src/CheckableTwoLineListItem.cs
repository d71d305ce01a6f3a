/*
 * List rows that pair the two-line item with a radio or check button, found by id after inflation,
 * and expose its state as ICheckable. Changes made on the button are relayed through CheckedChange
 * with this row as sender. Values assigned through Checked are not reported, so setting state from
 * code raises nothing.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace GallaZa
{
    public abstract class CheckableTwoLineListItem : TwoLineListItem, ICheckable
    {
        private bool _settingChecked;

        protected CheckableTwoLineListItem(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public CompoundButton Checkable { get; private set; }

        protected abstract int CheckableId { get; }

        public bool Checked
        {
            get { return Checkable.Checked; }
            set
            {
                // The flag is set only for the assignment, so the button's change event during it
                // is swallowed; Toggle does not set it, so its change is reported.
                _settingChecked = true;
                Checkable.Checked = value;
                _settingChecked = false;
            }
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            // Checked and Toggle both go through this lookup, so they must not be used before
            // inflation finishes.
            Checkable = FindViewById<CompoundButton>(CheckableId);
            Checkable.CheckedChange += CheckedChangedHandler;
        }

        private void CheckedChangedHandler(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (CheckedChange != null && !_settingChecked)
                CheckedChange(this, e);
        }

        public event EventHandler<CompoundButton.CheckedChangeEventArgs> CheckedChange;

        public void Toggle()
        {
            Checkable.Toggle();
        }
    }
}

namespace GallaZa
{
    public class CheckableRadioTwoLineListItem : CheckableTwoLineListItem
    {
        public CheckableRadioTwoLineListItem(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected override int CheckableId { get { return Resource.Id.listRadio; } }
    }

    public class CheckableCheckTwoLineListItem : CheckableTwoLineListItem
    {
        public CheckableCheckTwoLineListItem(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected override int CheckableId { get { return Resource.Id.listCheck; } }
    }
}
