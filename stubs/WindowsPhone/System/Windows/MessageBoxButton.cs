// Stand-in for Silverlight's System.Windows.MessageBoxButton.
namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
    }
}
