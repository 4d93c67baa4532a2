/*
 * Shows the feedback prompt the first time a mix share completes, provided no other trigger has
 * prompted yet. It subscribes to ShareComplete only while the shared prompt setting is unset, and
 * it detaches on the first completed share either way.
 */
using System.Threading.Tasks;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Sharing;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.NPS
{
    public class NpsDelightsShareMixListener : BaseNpsDelights, IInitialisable
    {
        private IApplicationSettings _applicationSettings;
        private INetPromoterScoreService _nps;
        private IShareMix _shareMix;

        public NpsDelightsShareMixListener(IMessageBoxDisplayer messageBoxDisplayer, IApplicationSettings applicationSettings, INpsLauncher npsLauncher, INetPromoterScoreService nps, IShareMix shareMix)
            : base(messageBoxDisplayer, applicationSettings, npsLauncher, nps)
        {
            _applicationSettings = applicationSettings;
            _nps = nps;
            _shareMix = shareMix;
        }

        public bool IsInitialised { get; private set; }

        public Task<bool> InitialiseAsync()
        {
            Logger.Debug(this, "NPS delights share mix initialising");

            if (NeedToListenToNPSPrompt())
            {
                Logger.Debug(this, "NPS delights share mix listener mode");

                _shareMix.ShareComplete += OnMixShared;

                _nps.NpsSent += OnNpsSent;
            }

            IsInitialised = true;
            return Task.FromResult(true);
        }

        private void OnMixShared()
        {
            if (CheckIfNPSPromptNotSetByOtherTriggers())
            {
                // Recorded before the dialog opens so that the other listeners back off. There is
                // no counter here, so a single completed share is enough.
                _applicationSettings.NPSDelightsHasBeenShownPrompt = true;
                StopListening();
                ShowNpsMessageBox();
                Logger.Debug(this, "Show NPS delight prompt");
            }
            else
            {
                // Another trigger has already prompted, so the share is ignored and the listener
                // stops listening.
                StopListening();
            }
        }

        private void StopListening()
        {
            _shareMix.ShareComplete -= OnMixShared;
        }
    }
}
