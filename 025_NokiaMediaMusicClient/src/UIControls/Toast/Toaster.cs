/*
 * Shows toasts and pop-up messages on the UI thread by wrapping each construction and Show call in
 * ApplicationDispatcher.UiDispatch, so ApplicationDispatcher must be injected before any method is
 * called. Only the thumbs-down message reports back: it subscribes to the message's Completed
 * event, whose handler detaches itself and forwards the result through ThumbsDownConfirmed.
 */
using System;
using Coding4Fun.Toolkit.Controls;
using Nokia.Media.MusicClient.Models.Media;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music.Features.Favourites;
using Nokia.Utilities.Phone.Application;
using System.Globalization;

namespace Nokia.Media.MusicClient.UIControls.Toast
{
    public class Toaster : IToaster
    {
        [Inject]
        public IApplicationDispatcherService ApplicationDispatcher { get; set; }

        public void ShowArtistFavouriteToast(string artistName, ArtistRelationshipChangeType change)
        {
            ApplicationDispatcher.UiDispatch(() => new ArtistFavouriteToast(artistName, change).Show());
        }

        public void ShowStoreNotFoundMessage(string territory, string language)
        {
            // The upper-cased code is the fallback description if no region can be resolved below.
            string territoryDescription = territory.ToUpperInvariant();
#pragma warning disable 168
            try
            {
                // For example, language "fi" and territory "FI" give "fi-FI". A name RegionInfo
                // rejects throws ArgumentException, which is caught, keeping the fallback.
                var ri = new RegionInfo(String.Format("{0}-{1}", language, territory));
                territoryDescription = String.Format("{0} ({1})", ri.NativeName, ri.EnglishName);;
            }
            catch (ArgumentException) {}
#pragma warning restore 168

            // Repeating placeholder {1} inserts two newlines, leaving a blank line between the
            // body and the territory line.
            string message = String.Format("{0}{1}{1}{2}: {3}", Resource.UnsupportedTerritoryMessageBody, Environment.NewLine, Resource.DiagnosticsItemKeyUser_Territory, territoryDescription);
            ApplicationDispatcher.UiDispatch(() => new GenericMessage(Resource.UnsupportedTerritoryMessageTitle, message).Show());
        }

        public void ShowThumbsDownMessage()
        {
            ApplicationDispatcher.UiDispatch(ShowThumbsDownMessageCore);
        }

        public void ShowThumbsUpMessage()
        {
            ApplicationDispatcher.UiDispatch(() => new ThumbsMessage(TrackPopularityState.Like).Show());
        }

        private void OnThumbsDownMessageConfirmed(object sender, PopUpEventArgs<string, PopUpResult> popUpEventArgs)
        {
            var msg = sender as ThumbsMessage;
            if (msg != null)
            {
                // Detaching keeps each message from holding the toaster after it completes, since
                // every show attaches anew.
                msg.Completed -= OnThumbsDownMessageConfirmed;
            }
            // Copying to a local keeps the null check and the call on the same delegate.
            var handler = ThumbsDownConfirmed;
            if (handler != null)
            {
                handler(sender, popUpEventArgs);
            }
        }

        private void ShowThumbsDownMessageCore()
        {
            var msg = new ThumbsMessage(TrackPopularityState.Dislike);
            msg.Completed += OnThumbsDownMessageConfirmed;
            msg.Show();
        }

        public event EventHandler<PopUpEventArgs<string, PopUpResult>> ThumbsDownConfirmed;
    }
}
