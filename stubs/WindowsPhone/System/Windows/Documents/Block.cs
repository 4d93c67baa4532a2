// Stand-in for Silverlight's System.Windows.Documents.Block.
namespace System.Windows.Documents
{
    public abstract class Block : TextElement
    {
        public TextAlignment TextAlignment { get; set; }
    }
}
