// Stand-in for android.graphics.drawable.TransitionDrawable (shows the last layer once started).
namespace Android.Graphics.Drawables
{
    public class TransitionDrawable : Drawable
    {
        private readonly Drawable[] _layers;
        private int _shown;

        public TransitionDrawable(Drawable[] layers)
        {
            _layers = layers;
        }

        public bool CrossFadeEnabled { get; set; }

        public void StartTransition(int durationMillis)
        {
            _shown = _layers.Length - 1;
        }

        public void ReverseTransition(int duration)
        {
            _shown = 0;
        }

        public void ResetTransition()
        {
            _shown = 0;
        }

        public override string Describe()
        {
            return _layers.Length > 0 ? _layers[_shown].Describe() : base.Describe();
        }
    }
}
