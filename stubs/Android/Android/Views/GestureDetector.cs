// Stand-in for android.view.GestureDetector: a down/up pair is a single tap; a move after a down is a scroll; a quick
// up after a move is a fling.
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    public class GestureDetector : Java.Lang.Object
    {
        private readonly IOnGestureListener _listener;
        private MotionEvent _down;
        private MotionEvent _last;
        private bool _moved;

        public GestureDetector(IOnGestureListener listener)
        {
            _listener = listener;
        }

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            _listener = listener;
        }

        public bool OnTouchEvent(MotionEvent ev)
        {
            switch (ev.Action)
            {
                case MotionEventActions.Down:
                    _down = ev;
                    _last = ev;
                    _moved = false;
                    return _listener.OnDown(ev);
                case MotionEventActions.Move:
                    if (_down == null) return false;
                    _moved = true;
                    bool scrolled = _listener.OnScroll(_down, ev, _last.GetX() - ev.GetX(), _last.GetY() - ev.GetY());
                    _last = ev;
                    return scrolled;
                case MotionEventActions.Up:
                    if (_down == null) return false;
                    var down = _down;
                    _down = null;
                    if (!_moved) return _listener.OnSingleTapUp(ev);
                    return _listener.OnFling(down, ev, (ev.GetX() - down.GetX()) * 10, (ev.GetY() - down.GetY()) * 10);
                default:
                    return false;
            }
        }

        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);

            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);

            void OnLongPress(MotionEvent e);

            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);

            void OnShowPress(MotionEvent e);

            bool OnSingleTapUp(MotionEvent e);
        }
    }
}
