// Stand-in for Windows.UI.Xaml.SetterBaseCollection. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public sealed class SetterBaseCollection : PresentationFrameworkCollection<SetterBase>
    {
        public bool IsSealed { get; internal set; }
    }
}
