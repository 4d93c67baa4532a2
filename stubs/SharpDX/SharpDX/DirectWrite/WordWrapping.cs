// Stand-in for SharpDX.DirectWrite.WordWrapping (SharpDX.Direct2D1): Wrap breaks lines between words so that
// they fit the layout box's width.
namespace SharpDX.DirectWrite
{
    public enum WordWrapping
    {
        Wrap,
    }
}
