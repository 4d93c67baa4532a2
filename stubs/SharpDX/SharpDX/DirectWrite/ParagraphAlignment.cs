// Stand-in for SharpDX.DirectWrite.ParagraphAlignment (SharpDX.Direct2D1): Near puts the first line at the top
// of the layout box.
namespace SharpDX.DirectWrite
{
    public enum ParagraphAlignment
    {
        Near,
    }
}
