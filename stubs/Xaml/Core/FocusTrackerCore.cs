// Stand-in support: which control has focus (GotFocus/LostFocus raised on change); the static face both hosts' FocusTracker share,
// for their own Control type.
namespace StandIn.Xaml.Core
{
    public abstract class FocusTrackerCore<TControl> where TControl : ObjectCore
    {
        private protected FocusTrackerCore()
        {
        }

        public static TControl Focused { get; private set; }

        public static void SetFocus(TControl control)
        {
            if (ReferenceEquals(Focused, control)) return;
            var old = Focused;
            Focused = control;
            old?.OnFocusChanged(false);
            control?.OnFocusChanged(true);
        }
    }
}
