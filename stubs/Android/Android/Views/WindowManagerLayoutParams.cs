// Stand-in for android.view.WindowManager.LayoutParams.
namespace Android.Views
{
    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams()
            : base(MatchParent, MatchParent)
        {
        }

        public WindowManagerFlags Flags { get; set; }

        public SoftInput SoftInputMode { get; set; }

        public GravityFlags Gravity { get; set; }

        public int WindowAnimations { get; set; }

        public float DimAmount { get; set; }

        public float Alpha { get; set; } = 1f;

        public int X { get; set; }

        public int Y { get; set; }
    }
}
