// Stand-in for the Silverlight toolkit's System.Windows.Controls.PopulatedEventHandler.
namespace System.Windows.Controls
{
    public delegate void PopulatedEventHandler(object sender, PopulatedEventArgs e);
}
