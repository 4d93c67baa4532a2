/*
 * Slider for seeking that keeps user moves apart from playback updates. Playback writes Position,
 * which reaches Value only while no drag is in progress. SeekStarted and SeekFinished are raised
 * around each click or drag, so listeners can tell user moves from playback ones. SeekContext
 * holds the current item, and if it changes during a drag the slider goes back to zero instead of
 * keeping a position set for the old item.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Nokia.Music.Features.Playlists;

namespace Nokia.Entertainment.Music.Client.Views.Player
{
    internal class PlayerSlider : Slider
    {
        public event Action SeekStarted;
        public event Action SeekFinished;
        
        public object SeekContext
        {
            get { return GetValue(SeekContextProperty); }
            set { SetValue(SeekContextProperty, value); }
        }

        /// <summary>
        /// Compared by reference with the context captured when a drag starts.
        /// </summary>
        public static readonly DependencyProperty SeekContextProperty = DependencyProperty.Register("SeekContext", typeof(object), typeof(PlayerSlider), new PropertyMetadata(null));

        public double Position
        {
            get { return (double)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register("Position", typeof(double), typeof(PlayerSlider), new PropertyMetadata(null, OnPositionPropertyChanged));

        private static void OnPositionPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            PlayerSlider playerSlider = (PlayerSlider)dependencyObject;
            playerSlider.SetPosition((double)e.NewValue);
        }

        private void SetPosition(double value)
        {
            if (!_isSeeking)
            {
                // While a drag is in progress, playback updates are dropped so the thumb stays
                // where the user put it.
                Value = value;
            }
        }


        /// <summary>
        /// Static, so the captured context is shared by every PlayerSlider instance rather than
        /// kept per slider.
        /// </summary>
        private static IPlaylistItem _currentSeekContext;
        private bool _isSeeking;
        /// <summary>
        /// Set by a pointer press and cleared after the next value change, which marks that change
        /// as a click seek.
        /// </summary>
        private bool _clickSeek;
        /// <summary>
        /// Lets the reset to zero happen only once per drag.
        /// </summary>
        private bool _valueReset;

        protected override void OnPointerPressed(PointerRoutedEventArgs e)
        {
            _clickSeek = true;
            base.OnPointerPressed(e);
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            // A click moves Value without a manipulation, so the seek events are raised around
            // this single change.
            if (_clickSeek)
            {
                if (SeekStarted != null)
                {
                    SeekStarted();
                }
            }

            // Example: a drag starts on track A, playback moves on to track B, and the user keeps
            // dragging to 30, so the value is forced to 0 instead. Setting Value to 0 passes
            // through this method again with zero, which takes the else branch.
            if (!newValue.Equals(0.0) && _currentSeekContext != null && SeekContext != _currentSeekContext)
            {
                if (!_valueReset)
                {
                    base.OnValueChanged(oldValue, 0);
                    _valueReset = true;
                    Value = 0.0;
                }
            }
            else
            {
                base.OnValueChanged(oldValue, newValue);
            }


            if (_clickSeek)
            {
                _clickSeek = false;
                if (SeekFinished != null)
                {
                    SeekFinished();
                }
            }
        }

        protected override void OnManipulationStarted(ManipulationStartedRoutedEventArgs e)
        {
            // The cast throws if SeekContext holds anything other than null or an IPlaylistItem.
            _currentSeekContext = (IPlaylistItem)SeekContext;
            _isSeeking = true;
            _valueReset = false;
            if (SeekStarted != null)
            {
                SeekStarted();
            }
            base.OnManipulationStarted(e);
        }

        protected override void OnManipulationDelta(ManipulationDeltaRoutedEventArgs e)
        {
            base.OnManipulationDelta(e);
        }

        protected override void OnManipulationCompleted(ManipulationCompletedRoutedEventArgs e)
        {
            // The item changed during the drag, so the dragged position is discarded.
            if (_currentSeekContext != SeekContext)
            {
                Value = 0.0;
            }

            // Clearing the shared context ends the mid-drag reset check in OnValueChanged.
            _currentSeekContext = null;
            _isSeeking = false;
            _valueReset = false;
            if (SeekFinished != null)
            {
                SeekFinished();
            }
            base.OnManipulationCompleted(e);
        }
    }
}
