// Stand-in for Windows.UI.Xaml.Interop.TypeName (Windows Runtime).
namespace Windows.UI.Xaml.Interop
{
    public struct TypeName
    {
        public string Name;
        public TypeKind Kind;
    }
}
