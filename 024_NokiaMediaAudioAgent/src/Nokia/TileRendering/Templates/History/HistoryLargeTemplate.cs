using System.Windows.Media.Imaging;

namespace Nokia.TileRendering.Templates.History
{
    /// <summary>
    /// The wide history tile: eight covers, four by two.
    /// </summary>
    public abstract class HistoryLargeTemplate : HistoryMediumTemplate
    {
        public BitmapImage Image5 { get; set; }

        public BitmapImage Image6 { get; set; }

        public BitmapImage Image7 { get; set; }

        public BitmapImage Image8 { get; set; }

        protected override int Columns
        {
            get { return 4; }
        }

        protected override BitmapImage[] Images
        {
            get { return new[] { Image1, Image2, Image3, Image4, Image5, Image6, Image7, Image8 }; }
        }
    }
}
