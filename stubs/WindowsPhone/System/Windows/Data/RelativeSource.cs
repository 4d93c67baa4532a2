// Stand-in for Silverlight's System.Windows.Data.RelativeSource.
namespace System.Windows.Data
{
    public class RelativeSource
    {
        public RelativeSource()
        {
        }

        public RelativeSource(RelativeSourceMode mode)
        {
            Mode = mode;
        }

        public RelativeSourceMode Mode { get; set; }
    }
}
