// Stand-in for Silverlight's System.Windows.Input.InputScopeName.
namespace System.Windows.Input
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
