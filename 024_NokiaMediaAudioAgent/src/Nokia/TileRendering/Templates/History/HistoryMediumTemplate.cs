using System.Windows.Media.Imaging;

namespace Nokia.TileRendering.Templates.History
{
    /// <summary>
    /// The medium history tile: four covers, two by two.
    /// </summary>
    public abstract class HistoryMediumTemplate : HistoryTemplate
    {
        public BitmapImage Image1 { get; set; }

        public BitmapImage Image2 { get; set; }

        public BitmapImage Image3 { get; set; }

        public BitmapImage Image4 { get; set; }

        protected override int Columns
        {
            get { return 2; }
        }

        protected override BitmapImage[] Images
        {
            get { return new[] { Image1, Image2, Image3, Image4 }; }
        }
    }
}
