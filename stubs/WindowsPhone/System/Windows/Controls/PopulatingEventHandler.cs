// Stand-in for the Silverlight toolkit's System.Windows.Controls.PopulatingEventHandler.
namespace System.Windows.Controls
{
    public delegate void PopulatingEventHandler(object sender, PopulatingEventArgs e);
}
