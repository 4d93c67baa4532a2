// Stand-in for android.transition.Transition (stored only; no animation here).
namespace Android.Transitions
{
    public class Transition : Java.Lang.Object
    {
    }
}
