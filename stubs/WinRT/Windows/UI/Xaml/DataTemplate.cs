// Stand-in for Windows.UI.Xaml.DataTemplate. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public class DataTemplate : FrameworkTemplate
    {
        public object DataType { get; set; }

        public DependencyObject LoadContent() => CreateContent();
    }
}
