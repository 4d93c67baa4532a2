using System.Diagnostics;
using System.Linq;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Music.Features.Lyrics;
using Nokia.Entertainment.Music.Client.ViewModels.Lyrics;
using Nokia.Entertainment.Music.Client.UserControls;
using WinRTXamlToolkit.Controls.Extensions;
using LyricsState = Nokia.Music.Features.Lyrics.LyricsState;

namespace Nokia.Entertainment.Music.Client.Views.Lyrics
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices.WindowsRuntime;

    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Input;

    using Nokia.Entertainment.Music.Client.DependencyInjection;

    internal sealed partial class Lyrics
    {
        #region Fields

        private readonly DispatcherTimer _autoScrollTimer;
        private bool _allowAutoScroll;
        private ScrollViewer _lyricsScrollViewer;
        private LyricsViewModel _viewModel;

        #endregion Fields

        #region Constructor

        public Lyrics()
        {
            // Created before InitializeComponent so the field is set before any handler wired from
            // XAML can run.
            _autoScrollTimer = new DispatcherTimer();

            this.InitializeComponent();
            _allowAutoScroll = true;
            _autoScrollTimer.Interval = new TimeSpan(0, 0, 5);

            _autoScrollTimer.Tick += this.OnAutoScrollTimerTick;
        }
        #endregion

        #region Properties
        ScrollViewer LyricsScrollViewer
        {
            get
            {
                // Found lazily and cached, because the list's template is not applied yet at
                // construction; it can stay null until then.
                return _lyricsScrollViewer ?? (_lyricsScrollViewer = LyricsList.GetFirstDescendantOfType<ScrollViewer>());
            }
        }
        #endregion

        #region Public and overrides

        /// <summary>
        /// Attaches to events
        /// </summary>
        protected override void AttachEventHandlers()
        {
            _viewModel.Lyrics.PropertyChanged += this.OnPropertyChanged;
            _viewModel.LyricLines.CollectionChanged += this.LyricLines_CollectionChanged;
        }

        /// <summary>
        /// A new set of lines resets highlights and returns to the top, so the previous song's
        /// scroll position is not kept.
        /// </summary>
        void LyricLines_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateLyricHighlights();
            if (LyricsScrollViewer != null)
            {
                LyricsScrollViewer.ScrollToVerticalOffset(0);
            }
        }

        /// <summary>
        /// Removes event handlers
        /// </summary>
        protected override void RemoveEventHandlers()
        {
            _viewModel.Lyrics.PropertyChanged -= this.OnPropertyChanged;
            _viewModel.LyricLines.CollectionChanged -= this.LyricLines_CollectionChanged;
        }

        #endregion Private Methods and handlers


        #region Private Methods and handlers
        /// <summary>
        /// Runs once, five seconds after the last drag or wheel, then stops itself, so a later
        /// interaction starts a fresh full delay.
        /// </summary>
        private void OnAutoScrollTimerTick(object sender, object e)
        {
            // Make Sure to ENABLE Auto-Scroll
            _allowAutoScroll = true;

            // Stop the timer until needed
            _autoScrollTimer.Stop();
        }

        /// <summary>
        /// Called when property has been changed in view model
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are compared as plain strings, so renaming those view model
            // properties silently stops these updates.
            if (e.PropertyName == "LyricsState")
            {
                UpdateLyricHighlights();
            }

            if (e.PropertyName == "ActiveLyricIndex")
            {
                UpdateActiveLyric();
            }
        }


        private void UpdateLyricHighlights()
        {
            // With no lyrics state, single selection lets the active line be highlighted alone;
            // otherwise every line is selected as a highlight.
            if (_viewModel.Lyrics.LyricsState == LyricsState.None)
            {
                LyricsList.SelectionMode = Windows.UI.Xaml.Controls.ListViewSelectionMode.Single;
            }
            else
            {
                try
                {
                    LyricsList.SelectionMode = Windows.UI.Xaml.Controls.ListViewSelectionMode.Multiple;
                    if (LyricsList.Items.Count > 0)
                    {
                        LyricsList.SelectAll();
                    }
                }
                catch
                {
                    // Only way without some REALLY convulted way of doing this
                    // Select All will fail twice. It will fail on the first pass (when lyric lines for all those weird encoding types are being generated), 
                    // but will sometimes succeed on the second pass. Instead of showing a partially hilighted panel, we just don't do it forever
                    // The lyrics are still viewable.
                    Logger.Debug(this, "LyricsList.SelectAll() Failed Again!");
                }

            }
            // Any reload of the highlights turns auto-scroll back on, even while the timer is
            // still counting down.
            _allowAutoScroll = true;
        }

        private void UpdateActiveLyric()
        {
            if (LyricsList.Items != null && _viewModel.Lyrics.ActiveLyricIndex >= 0)
            {
                // The index is checked only against a lower bound of zero, so it must stay below
                // the item count when lyric lines are replaced.
                var selectedItem = LyricsList.Items[_viewModel.Lyrics.ActiveLyricIndex];
                if (selectedItem != null)
                {
                    LyricsList.SelectedItem = selectedItem;

                    if (_allowAutoScroll)
                    {
                        double totalPixelOffset = 0;

                        var panel = LyricsList.ItemsPanelRoot;

                        if (panel != null)
                        {
                            // Only rows the panel has realized are counted, so under
                            // virtualization the offset can fall short for lines far down the
                            // list.
                            foreach (UIElement child in panel.Children)
                            {
                                // Adds each realized row's first child height plus 28 until the
                                // selected row is reached, so the total lands just past the active
                                // line.
                                totalPixelOffset += ((double)child.GetChildren().First().GetValue(ActualHeightProperty)) + 28; // 28 is an Offset for Padding
                                if ((bool)child.GetValue(Windows.UI.Xaml.Controls.Primitives.SelectorItem.IsSelectedProperty))
                                {
                                    break;
                                }
                            }

                            // Remove Item Offset and Near the center offset to get the highlight to be somewhat centered
                            totalPixelOffset = totalPixelOffset - 200 - 150;
                        }

                        // When the panel is null the offset stays 0 and the list scrolls back to
                        // the top.
                        if (LyricsScrollViewer != null)
                        {
                            LyricsScrollViewer.ScrollToVerticalOffsetWithAnimation(totalPixelOffset);
                        }
                    }
                }

            }
        }
        #endregion Public and overrides

        #region Loading Control
        /// <summary>
        /// The view model is fetched here, so AttachEventHandlers must not run before LoadedControl
        /// or _viewModel is null.
        /// </summary>
        protected override void LoadedControl()
        {
            _viewModel = Kernel_LyricsViewModel.Get();
            DataContext = _viewModel;
        }
        #endregion

        #region ScrollHandlers
        private void LyricsList_OnPointerPressed(object sender, PointerRoutedEventArgs e)
        {
            // Don't Allow auto-scroll, this will be reset when the user is done interacting with the module
            _allowAutoScroll = false;
        }
        private void OnEndInteraction(object sender, PointerRoutedEventArgs e)
        {
            // Assume the user is done with interacting the module, and turn on allow Auto-Scroll
            _allowAutoScroll = true;
            // Moves straight to the current line once the pointer is released, without waiting for
            // the timer.
            UpdateActiveLyric();
        }

        private void LyricsList_OnManipulationStarted(object sender, ManipulationStartedRoutedEventArgs e)
        {
            // Don't Allow auto-scroll, this will be reset when the user is done interacting with the module
            _allowAutoScroll = false;
        }

        /// <summary>
        /// Unlike pointer release, the end of a touch manipulation re-enables auto-scroll only via
        /// the timer.
        /// </summary>
        private void LyricsList_OnManipulationCompleted(object sender, ManipulationCompletedRoutedEventArgs e)
        {
            // Don't Start auto-scroll quite yet, and start this timer, this is what will be Enabling Auto-Scroll
            // This is because the user might skip songs with the App-Bar controls rather than moving the list
            _autoScrollTimer.Start();
        }

        private void LyricsList_OnPointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            // Don't Allow auto-scroll, this will be reset when the timer below is done 
            _allowAutoScroll = false;

            // Don't Start auto-scroll quite yet, and start this timer, this is what will be Enabling Auto-Scroll
            // This is because the user might skip songs with the App-Bar controls rather than moving the list
            _autoScrollTimer.Start();
        }
        #endregion

        /// <summary>
        /// Raised by the list control itself; handled the same way as the wheel, disabling
        /// auto-scroll and restarting the delay.
        /// </summary>
        private void LyricsList_OnUserInteraction()
        {
            // Don't Allow auto-scroll, this will be reset when the timer below is done 
            _allowAutoScroll = false;

            // Don't Start auto-scroll quite yet, and start this timer, this is what will be Enabling Auto-Scroll
            // This is because the user might skip songs with the App-Bar controls rather than moving the list
            _autoScrollTimer.Start();
        }
    }
}
