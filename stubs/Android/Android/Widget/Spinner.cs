// Stand-in for android.widget.Spinner (`pick NAME N` selects item N).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class Spinner : AdapterView<ISpinnerAdapter>
    {
        private ISpinnerAdapter _adapter;

        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override ISpinnerAdapter Adapter
        {
            get { return _adapter; }
            set
            {
                _adapter = value;
                if (value != null && value.Count > 0 && SelectedItemPosition == InvalidPosition) StandIn.Android.UiQueue.Post(() => SetSelection(0), TimeSpan.Zero);
            }
        }

        public Java.Lang.Object SelectedItem
        {
            get { return SelectedItemPosition >= 0 ? GetItemAtPosition(SelectedItemPosition) : null; }
        }

        public string Prompt { get; set; }
    }
}
