// Stand-in for Windows.UI.Xaml.Interop.TypeKind (Windows Runtime).
namespace Windows.UI.Xaml.Interop
{
    public enum TypeKind
    {
        Primitive = 0,
        Metadata = 1,
        Custom = 2,
    }
}
