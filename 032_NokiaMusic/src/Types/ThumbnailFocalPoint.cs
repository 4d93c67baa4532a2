namespace Nokia.Music.Types
{
    /// <summary>
    /// The point of interest of an image, as fractions (0 to 1) of its width and height; cropping
    /// keeps it in view.
    /// </summary>
    public sealed class ThumbnailFocalPoint
    {
        public ThumbnailFocalPoint(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; private set; }

        public float Y { get; private set; }
    }
}
