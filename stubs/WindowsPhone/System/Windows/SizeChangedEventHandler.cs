// Stand-in for Silverlight's System.Windows.SizeChangedEventHandler.
namespace System.Windows
{
    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);
}
