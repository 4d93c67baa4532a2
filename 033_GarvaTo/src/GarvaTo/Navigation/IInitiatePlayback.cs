using System;
using System.Threading.Tasks;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Types.Dialog;
using Nokia.Music.Types;

namespace GarvaTo.Navigation
{
    /// <summary>
    /// Defines a contract for initiating playback within the application.
    /// </summary>
    public interface IInitiatePlayback
    {
        /// <summary>
        /// Plays a song, which can be from a not-in-library radio.
        /// </summary>
        /// <param name="song">Song to play.</param>
        /// <param name="offlinePlayArtistCollection">If offline, then can play all tracks for the artist, defaults to off.</param>
        /// <returns>Awaitable task.</returns>
        Task Play(ISong song, bool offlinePlayArtistCollection = false);

        /// <summary>
        /// Play the user's mix day mix.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task PlayMe(Action<MessageBoxResult> onErrorAction);

        /// <summary>
        /// Play the a mix.
        /// </summary>
        /// <param name="mix">The mix to play.</param>
        /// <param name="onSuccess">Callback method to be invoked on success.</param>
        /// <returns>Awaitable task.</returns>
        Task PlayMix(Nokia.Music.Types.Mix mix, Action onSuccess = null);

        /// <summary>
        /// Plays an album, starting at the first track in the product list.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task PlayAlbum(Product album);

        /// <summary>
        /// Play an artist mix.
        /// </summary>
        /// <param name="artist">Artist for which mix will be played.</param>
        /// <param name="seedOnly">Whether or not to play artists related to the selected seed artist.</param>
        /// <param name="onSuccess">Callback method to be invoked on success.</param>
        /// <returns>Awaitable task.</returns>
        Task PlayArtist(Artist artist, bool seedOnly = false, Action onSuccess = null);

        /// <summary>
        /// Plays the provided <paramref name="startProduct" /> in a one-shot manner.
        /// </summary>
        /// <param name="startProduct">The product to start playback with.</param>
        /// <param name="productList">Optional list of products to enqueue for playback. If one shot, this is ignored.</param>
        /// <returns>Awaitable task.</returns>
        Task Play(Product startProduct, Product[] productList = null);

        /// <summary>
        /// Plays an offline mix.
        /// </summary>
        /// <param name="playable">Playable entity to mark as an offline mix.</param>
        /// <param name="navigate">If true, then the player view will be navigated to.</param>
        /// <returns>A task containing whether the mix was successfully played or not.</returns>
        Task<bool> OfflineMix(IPlayable playable, bool navigate);

        /// <summary>
        /// Plays an offline mix.
        /// </summary>
        /// <param name="mix">Mix to play.</param>
        /// <param name="navigation">If true, then the player view will be navigated to.</param>
        /// <returns>A task containing whether the mix was successfully played or not.</returns>
        Task<bool> OfflineMix(Nokia.Music.Types.Mix mix, bool navigation);

        /// <summary>
        /// Attempts to prefetch my mix if a valid access token exists. 
        /// </summary>
        void PrefetchMyMix();

        /// <summary>
        /// Plays an offline representation of Play Me Mix.
        /// </summary>
        /// <param name="onErrorAction">On error, a dialog is displayed which may have an associated action.</param>
        Task OfflinePlayMe(Action<MessageBoxResult> onErrorAction);

        /// <summary>
        /// Plays all of the tracks in the given local playlist, starting at the given index.
        /// </summary>
        /// <param name="playlist">Playlist to play.</param>
        /// <param name="startIndex">The index to start play back at.</param>
        /// <param name="showPlayer">Whether to explicitly show the player or not, this is not used on Windows 8.</param>
        /// <returns>Awaitable task.</returns>
        Task PlayPlaylist(IPlaylist playlist, int startIndex, bool showPlayer = false);
    }
}
