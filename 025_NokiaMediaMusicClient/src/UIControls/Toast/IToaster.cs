/*
 * Contract for toasts about artist favourite changes, thumbs up or down and a store that was not
 * found. It raises an event when thumbs down is confirmed.
 */
using Coding4Fun.Toolkit.Controls;
using Nokia.Music.Features.Favourites;
using System;

namespace Nokia.Media.MusicClient.UIControls.Toast
{
  public interface IToaster
  {
    event EventHandler<PopUpEventArgs<string, PopUpResult>> ThumbsDownConfirmed;
    
    void ShowArtistFavouriteToast(string artistName, ArtistRelationshipChangeType change);
    void ShowStoreNotFoundMessage(string territory, string language);
    void ShowThumbsDownMessage();
    void ShowThumbsUpMessage();
  }
}
