// Stand-in for Windows.UI.Xaml.Markup.IXamlMember (Windows Runtime).
namespace Windows.UI.Xaml.Markup
{
    public interface IXamlMember
    {
        bool IsAttachable { get; }
        bool IsDependencyProperty { get; }
        bool IsReadOnly { get; }
        string Name { get; }
        IXamlType TargetType { get; }
        IXamlType Type { get; }
        object GetValue(object instance);
        void SetValue(object instance, object value);
    }
}
