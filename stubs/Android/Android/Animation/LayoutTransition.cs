// Stand-in for android.animation.LayoutTransition (stored only).
namespace Android.Animation
{
    public class LayoutTransition : Java.Lang.Object
    {
        public void EnableTransitionType(LayoutTransitionType transitionType)
        {
        }
    }
}
