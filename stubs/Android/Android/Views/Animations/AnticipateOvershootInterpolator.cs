// Stand-in for android.view.animation.AnticipateOvershootInterpolator.
namespace Android.Views.Animations
{
    public class AnticipateOvershootInterpolator : Java.Lang.Object, IInterpolator
    {
        private readonly float _tension;

        public AnticipateOvershootInterpolator()
            : this(2f)
        {
        }

        public AnticipateOvershootInterpolator(float tension)
        {
            _tension = tension * 1.5f;
        }

        public float GetInterpolation(float input)
        {
            float t = input;
            if (t < 0.5f)
            {
                t *= 2f;
                return 0.5f * (t * t * (((_tension + 1) * t) - _tension));
            }

            t = (t * 2f) - 2f;
            return 0.5f * ((t * t * (((_tension + 1) * t) + _tension)) + 2f);
        }
    }
}
