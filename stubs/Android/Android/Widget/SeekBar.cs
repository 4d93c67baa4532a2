// Stand-in for android.widget.SeekBar (`type NAME 40` moves it as the user would).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class SeekBar : AbsSeekBar, StandIn.Android.ITypeable
    {
        private IOnSeekBarChangeListener _listener;
        private bool _fromUser;

        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;

        public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;

        public void SetOnSeekBarChangeListener(IOnSeekBarChangeListener listener)
        {
            _listener = listener;
        }

        protected override void OnProgressSet(int progress)
        {
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, _fromUser));
            _listener?.OnProgressChanged(this, progress, _fromUser);
        }

        void StandIn.Android.ITypeable.Type(string text)
        {
            DragTo(int.Parse(text, System.Globalization.CultureInfo.InvariantCulture));
        }

        void StandIn.Android.ITypeable.Enter()
        {
        }

        /// <summary>The user drags the thumb to <paramref name="progress"/>.</summary>
        public void DragTo(int progress)
        {
            StartTrackingTouch?.Invoke(this, new StartTrackingTouchEventArgs(this));
            _listener?.OnStartTrackingTouch(this);
            _fromUser = true;
            try
            {
                Progress = progress;
            }
            finally
            {
                _fromUser = false;
            }
            StopTrackingTouch?.Invoke(this, new StopTrackingTouchEventArgs(this));
            _listener?.OnStopTrackingTouch(this);
        }

        public interface IOnSeekBarChangeListener : IJavaObject
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);

            void OnStartTrackingTouch(SeekBar seekBar);

            void OnStopTrackingTouch(SeekBar seekBar);
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; private set; }

            public int Progress { get; private set; }

            public bool FromUser { get; private set; }
        }

        public class StartTrackingTouchEventArgs : EventArgs
        {
            public StartTrackingTouchEventArgs(SeekBar seekBar)
            {
                SeekBar = seekBar;
            }

            public SeekBar SeekBar { get; private set; }
        }

        public class StopTrackingTouchEventArgs : EventArgs
        {
            public StopTrackingTouchEventArgs(SeekBar seekBar)
            {
                SeekBar = seekBar;
            }

            public SeekBar SeekBar { get; private set; }
        }
    }
}
