// Stand-in for android.view.animation.AlphaAnimation.
namespace Android.Views.Animations
{
    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha)
        {
        }
    }
}
