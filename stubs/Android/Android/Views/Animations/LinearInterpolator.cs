// Stand-in for android.view.animation.LinearInterpolator.
namespace Android.Views.Animations
{
    public class LinearInterpolator : BaseInterpolator
    {
    }
}
