// Stand-in for Windows.UI.Xaml.DataTemplate. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public class DataTemplate : FrameworkTemplate, StandIn.Xaml.Core.IImplicitKeyed
    {
        public object DataType { get; set; }

        object StandIn.Xaml.Core.IImplicitKeyed.ImplicitKey => DataType;

        public DependencyObject LoadContent() => CreateContent();
    }
}
