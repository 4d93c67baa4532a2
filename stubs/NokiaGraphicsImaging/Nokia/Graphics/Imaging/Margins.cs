// Stand-in for Nokia.Graphics.Imaging.Margins (imaging SDK): pixels a custom filter's block reads around it.
namespace Nokia.Graphics.Imaging
{
    public struct Margins
    {
        public Margins(uint horizontal, uint vertical)
        {
            Left = horizontal;
            Right = horizontal;
            Top = vertical;
            Bottom = vertical;
        }

        public uint Left { get; set; }

        public uint Right { get; set; }

        public uint Top { get; set; }

        public uint Bottom { get; set; }
    }
}
