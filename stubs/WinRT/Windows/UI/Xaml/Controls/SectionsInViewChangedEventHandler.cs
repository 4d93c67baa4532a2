// Stand-in for Windows.UI.Xaml.Controls.SectionsInViewChangedEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public delegate void SectionsInViewChangedEventHandler(object sender, SectionsInViewChangedEventArgs e);
}
