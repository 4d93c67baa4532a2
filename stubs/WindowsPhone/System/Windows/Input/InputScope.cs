// Stand-in for Silverlight's System.Windows.Input.InputScope (text form "Number" etc. accepted in XAML).
using System.Collections;
using System.Collections.Generic;

namespace System.Windows.Input
{
    public sealed class InputScope : DependencyObject
    {
        public IList Names { get; } = new List<object>();

        internal static InputScope FromXamlText(string text)
        {
            var scope = new InputScope();
            if (Enum.TryParse(text, true, out InputScopeNameValue value)) scope.Names.Add(new InputScopeName(value));
            return scope;
        }
    }
}
