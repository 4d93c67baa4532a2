// Stand-in for android.view.animation.BaseInterpolator (the interpolators below only return their curve's value).
namespace Android.Views.Animations
{
    public abstract class BaseInterpolator : Java.Lang.Object, IInterpolator
    {
        public virtual float GetInterpolation(float input)
        {
            return input;
        }
    }
}
