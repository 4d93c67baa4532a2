/*
 * One image variant of an Icon, giving its type, color, opacity and source as strings.
 */
namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class IconImage
    {
        public string ImageType { get; set; }
        //ex:-  Dark(#000000)/White(#FFFFFF)
        public string ImageColor { get; set; }
        //ex:-  100(%)
        public string ImageOpacity { get; set; }
        //ex:-  /Accessories/accIcon.png
        public string ImageUri { get; set; }
        public string ImagePathData { get; set; }
    }
}
