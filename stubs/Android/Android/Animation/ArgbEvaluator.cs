// Stand-in for android.animation.ArgbEvaluator.
namespace Android.Animation
{
    public class ArgbEvaluator : Java.Lang.Object, ITypeEvaluator
    {
        public Java.Lang.Object Evaluate(float fraction, Java.Lang.Object startValue, Java.Lang.Object endValue)
        {
            return fraction < 1 ? startValue : endValue;
        }
    }
}
