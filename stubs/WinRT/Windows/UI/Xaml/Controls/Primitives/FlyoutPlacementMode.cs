// Stand-in for Windows.UI.Xaml.Controls.Primitives.FlyoutPlacementMode (Windows 8.1).
namespace Windows.UI.Xaml.Controls.Primitives
{
    public enum FlyoutPlacementMode
    {
        Top = 0,
        Bottom = 1,
        Left = 2,
        Right = 3,
        Full = 4
    }
}
