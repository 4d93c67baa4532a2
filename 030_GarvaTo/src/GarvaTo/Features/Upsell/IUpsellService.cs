/*
 * Shows upsell prompts for on-demand, skip, offline and advertising cases. The offline prompt
 * takes callbacks for accept and decline, and ShowUpsellForOnDemandTracks returns a bool.
 */
using System;
using GarvaTo.Features.Player;

namespace GarvaTo.Features.Upsell
{
    public interface IUpsellService
    {
        void ShowOnDemandTakeOfflineUpsellIfApplicable();

        void ShowOnDemandPlayTracksUpsellIfApplicable();

        void ShowOnDemandPlaylistUpsellIfApplicable();

        void ShowSkipsUpsellIfApplicable(IPlayerDetails playerDetails);

        void ShowOfflineUpsellIfApplicable(Action postiveAction, Action negativeAction);

        void ShowAdvertisingUpsellIfApplicable();

        bool ShowUpsellForOnDemandTracks();
    }
}
