// Stand-in for Windows Phone's System.Windows.Controls.Primitives.ManipulationState.
namespace System.Windows.Controls.Primitives
{
    public enum ManipulationState
    {
        Idle = 0,
        Manipulating = 1,
        Animating = 2,
    }
}
