// Stand-in for Nokia.Graphics.Imaging.CustomFilterBlockParameters (imaging SDK): one block a custom filter processes.
namespace Nokia.Graphics.Imaging
{
    public struct CustomFilterBlockParameters
    {
        public uint SourceStartIndex { get; set; }

        public int SourcePitch { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
