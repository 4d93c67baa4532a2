/*
 * A toast whose Message is built once in the constructor from localized resources, according to
 * how the relationship with an artist changed. Its look comes from the ArtistFavouriteToastStyle
 * application resource. Each message is a formatted first line naming the artist, then a blank
 * line, then a follow-up sentence about updates.
 */
using System.Windows;
using System.Text;
using Microsoft.Phone.Reactive;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music;
using Nokia.Music.Features.Favourites;
using Nokia.Music.Types;
using Nokia.Utilities.Phone.Notification;

namespace Nokia.Media.MusicClient.UIControls.Toast
{
    public class ArtistFavouriteToast : ToastBase
    {
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(ArtistFavouriteToast), new PropertyMetadata("Unknown"));

        public ArtistFavouriteToast(string artistName, ArtistRelationshipChangeType change)
        {
            // Lookup toast style from application resources
            Style = Application.Current.Resources["ArtistFavouriteToastStyle"] as Style;

            var message = new StringBuilder();

            // A change type matching no case leaves Message as an empty string rather than the
            // default Unknown.
            switch (change)
            {
                case ArtistRelationshipChangeType.FavouriteAdded:
                    message.AppendLine(string.Format(Resource.FavouriteAddedMessage, artistName));
                    message.AppendLine(string.Empty);
                    message.Append(Resource.FavouriteUpdateInfoMessage);
                    break;

                case ArtistRelationshipChangeType.FavouriteRemoved:
                    message.AppendLine(string.Format(Resource.FavouriteRemovedMessage, artistName));
                    message.AppendLine(string.Empty);
                    message.Append(Resource.FavouriteNoUpdatesMessage);
                    break;

                case ArtistRelationshipChangeType.AutoFavouriteRemoved:
                    // Automatic removals use their own resource string, FavouriteRemovedMessage2,
                    // but share the no-updates follow-up with manual removal.
                    message.AppendLine(string.Format(Resource.FavouriteRemovedMessage2, artistName));
                    message.AppendLine(string.Empty);
                    message.Append(Resource.FavouriteNoUpdatesMessage);
                    break;
            }

            Message = message.ToString();
        }

        /// <summary>
        /// Visible message.
        /// </summary>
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
    }
}
