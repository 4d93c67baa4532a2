// Stand-in for Windows.UI.Xaml.SetterBase. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public abstract class SetterBase : DependencyObject
    {
        public bool IsSealed { get; internal set; }
    }
}
