// Stand-in for Nokia.Graphics.Imaging.BlendFunction (imaging SDK): how a blend filter lays its image over the source.
namespace Nokia.Graphics.Imaging
{
    public enum BlendFunction
    {
        Normal = 0,
        Multiply,
        Add,
        Screen
    }
}
