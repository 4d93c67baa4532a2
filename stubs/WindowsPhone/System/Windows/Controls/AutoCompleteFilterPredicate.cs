// Stand-in for the Silverlight toolkit's System.Windows.Controls.AutoCompleteFilterPredicate<T>.
namespace System.Windows.Controls
{
    public delegate bool AutoCompleteFilterPredicate<T>(string search, T item);
}
