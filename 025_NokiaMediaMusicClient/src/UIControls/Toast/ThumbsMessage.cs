/*
 * A popup confirming that a track was liked or disliked, shown over a half-transparent black
 * overlay. The constructor chooses the style, title and body from TrackPopularityState. Like uses
 * the thumbs-up style and texts, Dislike uses the thumbs-down ones, and any other value throws
 * NotSupportedException. Show and OnCompleted set and clear the host page's IsDialogOpen flag when
 * that page is an AnimatedBasePage. Unlike GenericMessage, the application bar is not touched.
 */
namespace Nokia.Media.MusicClient.UIControls.Toast
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using Coding4Fun.Toolkit.Controls;
    using Nokia.Media.MusicClient.Models.Media;
    using Nokia.Media.MusicClient.Translations;
    using Nokia.Media.MusicClient.UIControls.Transitions;
    using Nokia.Utilities.Phone.Notification;

    public class ThumbsMessage : MessageBase
    {
        /// <summary>
        /// The "Unknown" default never shows after construction, because both accepted states
        /// assign Message and Title and every other state throws.
        /// </summary>
        public static readonly DependencyProperty MessageProperty
                                   = DependencyProperty.Register(
                                                "Message",
                                                typeof(string),
                                                typeof(ThumbsMessage),
                                                new PropertyMetadata("Unknown"));

        public static readonly DependencyProperty TitleProperty
                                    = DependencyProperty.Register(
                                                "Title",
                                                typeof(string),
                                                typeof(ThumbsMessage),
                                                new PropertyMetadata("Unknown"));

        public ThumbsMessage(TrackPopularityState trackPopularity)
        {
            var overlayBrush = new SolidColorBrush(Colors.Black);
            overlayBrush.Opacity = 0.5;
            Overlay = overlayBrush;

            // Each branch sets the style before the texts, which are read from the Resource class.
            switch (trackPopularity)
            {
                case TrackPopularityState.Like:
                    this.Style = Application.Current.Resources["ThumbsUpMessageStyle"] as Style;
                    Title = Resource.ThumbsUpMessageTitle;
                    Message = Resource.ThumbsUpMessageBody;
                    break;
                case TrackPopularityState.Dislike:
                    this.Style = Application.Current.Resources["ThumbsDownMessageStyle"] as Style;
                    Title = Resource.ThumbsDownMessageTitle;
                    Message = Resource.ThumbsDownMessageBody;
                    break;
                // Throws before any style or text is set, for any value other than Like or
                // Dislike, including a number cast to the enum that matches no member.
                default:
                    throw new NotSupportedException("TrackPopularityState " + trackPopularity + " not supported");
            }
        }

        public string Message
        {
            get
            {
                return (string)GetValue(MessageProperty);
            }
            set
            {
                SetValue(MessageProperty, value);
            }
        }

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public override void OnCompleted(PopUpEventArgs<string, PopUpResult> result)
        {
            // Clears the flag set in Show before base completion runs; if the page is not an
            // AnimatedBasePage, only the base completion happens.
            var page = base.Page as AnimatedBasePage;
            if (page != null)
            {
                page.IsDialogOpen = false;
            }
            base.OnCompleted(result);
        }

        public override void Show()
        {
            // base.Show runs first and the host page is flagged afterwards; a page of any other
            // type gets no flag.
            base.Show();

            var page = base.Page as AnimatedBasePage;
            if (page != null)
            {
                page.IsDialogOpen = true;
            }
        }
    }
}
