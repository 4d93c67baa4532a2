// Stand-in for android.view.animation.TranslateAnimation.
namespace Android.Views.Animations
{
    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
        {
        }
    }
}
