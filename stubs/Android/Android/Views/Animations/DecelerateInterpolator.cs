// Stand-in for android.view.animation.DecelerateInterpolator.
namespace Android.Views.Animations
{
    public class DecelerateInterpolator : BaseInterpolator
    {
        public DecelerateInterpolator()
        {
        }

        public DecelerateInterpolator(float factor)
        {
        }

        public override float GetInterpolation(float input)
        {
            return 1f - (1f - input) * (1f - input);
        }
    }
}
