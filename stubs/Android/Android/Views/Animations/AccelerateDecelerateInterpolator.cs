// Stand-in for android.view.animation.AccelerateDecelerateInterpolator.
namespace Android.Views.Animations
{
    public class AccelerateDecelerateInterpolator : BaseInterpolator
    {
    }
}
