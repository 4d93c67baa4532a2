// Stand-in for Silverlight's System.Windows.DataTemplate.
namespace System.Windows
{
    public class DataTemplate : FrameworkTemplate, StandIn.Xaml.Core.IImplicitKeyed
    {
        public object DataType { get; set; }

        object StandIn.Xaml.Core.IImplicitKeyed.ImplicitKey => DataType;

        public DependencyObject LoadContent() => CreateContent();
    }
}
