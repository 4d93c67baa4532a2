// Stand-in for Windows.UI.Text.FontStyle (Windows Runtime).
namespace Windows.UI.Text
{
    public enum FontStyle
    {
        Normal = 0,
        Oblique = 1,
        Italic = 2,
    }
}
