/*
 * Code-behind for a lyrics view that takes a LyricsControlVm from DataContext when loaded. When
 * that model's properties change, it slides the synced lines or resets the full-lyrics scroll. It
 * also keeps the sync grid's clip matched to the grid's size. The view-model subscription is added
 * on Loaded and removed on Unloaded.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Nokia.Media.MusicClient.ViewModels.Lyrics;

namespace Nokia.Media.MusicClient.UIControls
{
    public partial class LyricsControl : UserControl
    {
        public LyricsControl()
        {
            InitializeComponent();
            Loaded += LyricsControlLoaded;
            Unloaded += LyricsControlUnloaded;
        }

        private LyricsControlVm ViewModel { get; set; }

        private void LyricsControlLoaded(object sender, RoutedEventArgs e)
        {
            ViewModel = DataContext as LyricsControlVm;
            // A missing or wrong DataContext throws rather than leaving ViewModel null, which
            // LyricsControlUnloaded dereferences.
            if (ViewModel == null)
            {
                throw new InvalidOperationException("DataContext is the wrong type, must be a LyricsModel");
            }

            ViewModel.PropertyChanged += UpdateSyncedLyrics;

            SyncGrid.SizeChanged += SyncGridSizeChanged;
        }

        private void LyricsControlUnloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.PropertyChanged -= UpdateSyncedLyrics;
        }

        private void SyncGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Clip the sync grid to the available width and the height + 100 pixels
            // (100 pixels are needed to have an area where the next and previous lines
            // during animations can be rendered without showing an edge)
            SyncGrid.Clip = new RectangleGeometry
            {
                Rect =
                    new Rect(0, 0, SyncGrid.ActualWidth, SyncGrid.ActualHeight + 100)
            };
        }

        private void UpdateSyncedLyrics(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "PreviousLine":
                    // A running slide is stopped first, so Begin restarts it from the beginning
                    // for the new line.
                    if (LyricSlide.GetCurrentState() != ClockState.Stopped)
                    {
                        LyricSlide.Stop();
                    }

                    // The target is negative, moving lines up by one shadow line plus its bottom
                    // margin; for example, a height of 40 and a margin of 10 give -50.
                    Slide.To = (TopShadowLine.ActualHeight + TopShadowLine.Margin.Bottom) * -1;
                    LyricSlide.Begin();
                    break;
                case "FullLyrics":
                    // Reset Scroll
                    FullLyricsScroll.ScrollToVerticalOffset(0);
                    break;
            }
        }
    }
}
