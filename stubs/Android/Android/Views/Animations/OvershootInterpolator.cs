// Stand-in for android.view.animation.OvershootInterpolator.
namespace Android.Views.Animations
{
    public class OvershootInterpolator : BaseInterpolator
    {
        public OvershootInterpolator()
        {
        }

        public OvershootInterpolator(float tension)
        {
        }
    }
}
