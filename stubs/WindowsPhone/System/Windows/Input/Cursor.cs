// Stand-in for Silverlight's System.Windows.Input.Cursor.
namespace System.Windows.Input
{
    public sealed class Cursor
    {
    }
}
