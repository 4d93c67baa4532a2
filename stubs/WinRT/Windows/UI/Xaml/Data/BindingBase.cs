// Stand-in for Windows.UI.Xaml.Data.BindingBase. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Data
{
    public abstract class BindingBase
    {
        public object FallbackValue { get; set; }

        public string StringFormat { get; set; }

        public object TargetNullValue { get; set; }
    }
}
