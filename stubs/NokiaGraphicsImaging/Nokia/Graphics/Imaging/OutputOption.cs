// Stand-in for Nokia.Graphics.Imaging.OutputOption (imaging SDK): how an image fits a target of another shape.
namespace Nokia.Graphics.Imaging
{
    public enum OutputOption
    {
        /// <summary>Stretched to the target size.</summary>
        Default = 0,

        /// <summary>Scaled into the target keeping its proportions, centred, the rest left clear.</summary>
        PreserveAspectRatio = 1,

        Stretch = 2
    }
}
