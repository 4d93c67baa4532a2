// Stand-in for android.view.animation.AnticipateInterpolator.
namespace Android.Views.Animations
{
    public class AnticipateInterpolator : BaseInterpolator
    {
        public AnticipateInterpolator()
        {
        }

        public AnticipateInterpolator(float tension)
        {
        }
    }
}
