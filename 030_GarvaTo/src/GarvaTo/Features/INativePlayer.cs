/*
 * Sets up the audio session, returning success, and raises headphone route and interruption
 * events.
 */
using System;

namespace GarvaTo.Features
{
    public interface INativePlayer
    {
        event EventHandler HeadphoneRouteChange;
        event EventHandler AudioSessionInterruptionBegan;
        event EventHandler AudioSessionInterruptionEnded;
        bool InitializeAudioSession();
    }
}
