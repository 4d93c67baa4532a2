/*
 * Starts radio playback from the arguments stored on a tile. A nonzero Id means a saved station:
 * it is read from the radio data context and played. If that station is gone, a warning dialog is
 * shown and the tile is unpinned. With Id zero, TypeData is used directly, as a serialized artist
 * list for a create station or as a station id for a mix station. Each play path reports
 * SecondaryTile as the source and returns the player's result. Every other case returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Radio;
using Nokia.Entertainment.Music.Client.Models.Radio.Create;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Player;
using Windows.UI.Popups;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Entertainment.Music.Client.Models.Notification;

namespace Nokia.Entertainment.Music.Client.Models.Tiles
{
    internal sealed class StationTilePlayer : IStationTilePlayer
    {
        /// <summary>
        /// Set while the removal dialog is open, so overlapping calls for a missing station skip
        /// the dialog and return false.
        /// </summary>
        private bool _unpinningMessageActive = false;

        [Inject]
        public IPlaylistProviderBuilder PlaylistProviderFactory { private get; set; }

        [Inject]
        public IRadioDataContext RadioDataContext { private get; set; }

        [Inject]
        public IRadioPlayer RadioPlayer { private get; set; }

        [Inject]
        public IStationTileProvider StationTileProvider { private get; set; }


        public async Task<bool> PlayStation(StationTileArguments stationArguments)
        {
            Logger.Debug(this, "PlayStation");

            // Zero marks a station that is built from TypeData rather than read from storage.
            if (stationArguments.Id != 0)
            {
                var station = await RadioDataContext.ReadRadioStation(stationArguments.StationType, stationArguments.OfflineStatus, stationArguments.TypeData);
                if (station != null)
                {
                    return await PlayStation(station);
                }
                else if (!_unpinningMessageActive)
                {
                    try
                    {
                        var dismissCommand = new UICommand(new MessageDialogCommand(MessageDialogCommandType.Ok).Message);
                        var dialog = new MessageDialog(Translation.LiveTileRemovedWarningMessage);
                        dialog.Commands.Add(dismissCommand);
                        // Set before awaiting the dialog, so a call that arrives while it is still
                        // shown sees the flag and skips it.
                        _unpinningMessageActive = true;
                        await dialog.ShowAsync();

                        // The tile is unpinned only after the dialog is dismissed. Any exception
                        // here is logged, and the method still returns false.
                        await StationTileProvider.UnpinStationAsync(stationArguments);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(this, ex.ToString());
                    }
                    finally
                    {
                        // Cleared even after a failure, so a later missing station can warn again.
                        _unpinningMessageActive = false;
                    }
                }
            }
            else
            {
                // With Id zero, any other station kind falls through to return false.
                if (stationArguments.StationType == RadioStationKind.Createstation)
                {
                    var artists = SerialisationUtility.DeserialiseArtists(stationArguments.TypeData);
                    return await PlayStation(artists);
                }
                else if (stationArguments.StationType == RadioStationKind.Mixstation)
                {
                    return await PlayStation(stationArguments.TypeData);
                }
            }

            return false;
        }

        private async Task<bool> PlayStation(RadioStation station)
        {
            if (station == null)
            {
                // A null station here only logs and returns false; it does not throw.
                Logger.Debug(this, "Rampant clicking?");
                return false;
            }
                
            return await RadioPlayer.PlayRadioStation(station, RadioPlaySource.SecondaryTile);
        }

        private async Task<bool> PlayStation(IList<string> artists)
        {
            // Each artist name is wrapped in an adapter, and the result is cast to the interface
            // list that the player expects.
            return await RadioPlayer.PlayCreateRadioStation(artists.Select(x => new CreateArtistAdapter(x)).Cast<ICreateArtist>().ToList(), RadioPlaySource.SecondaryTile);
        }

        private async Task<bool> PlayStation(string stationId)
        {
            return await RadioPlayer.PlayGarvaToStationById(stationId, RadioPlaySource.SecondaryTile);
        }

        private class CreateArtistAdapter : ICreateArtist
        {
            public CreateArtistAdapter(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }

            /// <summary>
            /// Never assigned, so an adapter always has a null Artwork.
            /// </summary>
            public Uri Artwork { get; private set; }
        }
    }
}
