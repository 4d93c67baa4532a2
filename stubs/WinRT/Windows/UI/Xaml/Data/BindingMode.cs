// Stand-in for Windows.UI.Xaml.Data.BindingMode. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Data
{
    public enum BindingMode
    {
        OneWay = 1,
        OneTime = 2,
        TwoWay = 3,
    }
}
