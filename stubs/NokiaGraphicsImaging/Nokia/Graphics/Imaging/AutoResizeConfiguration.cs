// Stand-in for Nokia.Graphics.Imaging.AutoResizeConfiguration (imaging SDK): what JpegTools.AutoResizeAsync aims for.
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public sealed class AutoResizeConfiguration
    {
        public AutoResizeConfiguration(uint maxBufferSize, Size maxImageSize, Size minImageSize, AutoResizeMode resizeMode, double minJpegQuality, ColorSpace colorSpace)
        {
            MaxBufferSize = maxBufferSize;
            MaxImageSize = maxImageSize;
            MinImageSize = minImageSize;
            ResizeMode = resizeMode;
            MinJpegQuality = minJpegQuality;
            ColorSpace = colorSpace;
        }

        public uint MaxBufferSize { get; set; }

        public Size MaxImageSize { get; set; }

        public Size MinImageSize { get; set; }

        public AutoResizeMode ResizeMode { get; set; }

        public double MinJpegQuality { get; set; }

        public ColorSpace ColorSpace { get; set; }
    }
}
