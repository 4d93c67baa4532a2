// Stand-in for Silverlight's System.Windows.DataTemplate.
namespace System.Windows
{
    public class DataTemplate : FrameworkTemplate
    {
        public object DataType { get; set; }

        public DependencyObject LoadContent() => CreateContent();
    }
}
