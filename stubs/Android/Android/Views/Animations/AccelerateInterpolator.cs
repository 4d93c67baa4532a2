// Stand-in for android.view.animation.AccelerateInterpolator.
namespace Android.Views.Animations
{
    public class AccelerateInterpolator : BaseInterpolator
    {
        public AccelerateInterpolator()
        {
        }

        public AccelerateInterpolator(float factor)
        {
        }

        public override float GetInterpolation(float input)
        {
            return input * input;
        }
    }
}
