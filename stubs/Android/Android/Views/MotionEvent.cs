// Stand-in for android.view.MotionEvent (the launcher's taps make Down then Up at the view's position).
namespace Android.Views
{
    public sealed class MotionEvent : Java.Lang.Object
    {
        private MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            ActionMasked = action;
            _x = x;
            _y = y;
        }

        private readonly float _x;
        private readonly float _y;

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            return new MotionEvent(action, x, y);
        }

        public MotionEventActions Action { get; private set; }

        public MotionEventActions ActionMasked { get; private set; }

        public float GetX() { return _x; }

        public float GetY() { return _y; }

        public float RawX { get { return _x; } }

        public float RawY { get { return _y; } }

        public int PointerCount
        {
            get { return 1; }
        }

        public void Recycle()
        {
        }
    }
}
