// Stand-in for android.view.ViewAnimationUtils: the circular reveal is an animator that ends at once (no drawing).
using Android.Animation;

namespace Android.Views
{
    public static class ViewAnimationUtils
    {
        public static Animator CreateCircularReveal(View view, int centerX, int centerY, float startRadius, float endRadius)
        {
            return ValueAnimator.OfFloat(startRadius, endRadius);
        }
    }
}
