// Stand-in for Silverlight's System.Windows.StartupEventHandler.
namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);
}
