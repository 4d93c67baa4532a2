// Stand-in for the Windows Runtime's Windows.UI.Xaml.Input.InputScopeName.
using System;
namespace Windows.UI.Xaml.Input
{
    public sealed class InputScopeName : DependencyObject
    {
        public InputScopeName()
        {
        }

        public InputScopeName(InputScopeNameValue nameValue)
        {
            NameValue = nameValue;
        }

        public InputScopeNameValue NameValue { get; set; }
    }
}
