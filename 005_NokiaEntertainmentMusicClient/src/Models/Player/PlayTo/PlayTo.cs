/*
 * Connects the app's media element to the Windows Play To feature so audio can be streamed to a
 * remote device. Initialise hooks the view's PlayToManager; when the system later asks for a
 * source, the handler holds a deferral, moves to the UI thread through the dispatcher and hands
 * over the media element's Play To source. The connection events attached at that point drive the
 * IsActive flag and the debug log. MediaElement has to be assigned before a source request
 * arrives.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Proxy;
using Windows.Media.PlayTo;

namespace Nokia.Entertainment.Music.Client.Models.Player.PlayTo
{
    internal sealed class PlayTo : IPlayTo
    {
        private PlayToManager playToManager;

        public IMediaElementProxy MediaElement { private get; set; }

        public bool IsActive { get; private set; }

        public void Initialise()
        {
            // The null check makes repeated calls harmless, so the manager's two handlers are
            // attached only once.
            if (this.playToManager == null)
            {
                this.playToManager = PlayToManager.GetForCurrentView();
                this.playToManager.SourceRequested += this.PlayToManagerOnSourceRequested;
                this.playToManager.SourceSelected += this.PlayToManagerOnSourceSelected;
                Logger.Debug(this, "Initialising PlayTo.");
            }
        }

        private void PlayToManagerOnSourceSelected(PlayToManager sender, PlayToSourceSelectedEventArgs args)
        {
            if (!args.SupportsAudio)
            {
                Logger.Debug(this, args.FriendlyName + " does not support streaming audio.");
            }
            else
            {
                Logger.Debug(this, "PlayTo Source selected - " + args.FriendlyName);
            }
        }

        private async void PlayToManagerOnSourceRequested(PlayToManager sender, PlayToSourceRequestedEventArgs args)
        {
            Logger.Debug(this, "PlayTo Source requested");

            // The deferral keeps the source request open across the await, which this async void
            // handler would otherwise end by returning at its first await.
            var deferral = args.SourceRequest.GetDeferral();

            // TryConnect runs through the dispatcher's ToUi, so the media element is read on the
            // UI thread.
            await Kernel_Dispatcher.Get().ToUi(() => this.TryConnect(args, deferral));
        }

        private void TryConnect(PlayToSourceRequestedEventArgs args, PlayToSourceDeferral deferral)
        {
            try
            {
                var source = this.MediaElement.PlayToSource;

                source.Connection.Error += this.ConnectionOnError;
                source.Connection.StateChanged += this.ConnectionOnStateChanged;
                source.Connection.Transferred += this.ConnectionOnTransferred;

                args.SourceRequest.SetSource(source);
            }
            catch (Exception e)
            {
                Logger.Error(this, "Exception during TryConnect: {0}", e);
            }
            finally
            {
                // Completed in finally so the request is released whether SetSource succeeded or
                // threw, for example when MediaElement was never set.
                deferral.Complete();
            }
        }

        private void ConnectionOnTransferred(PlayToConnection sender, PlayToConnectionTransferredEventArgs args)
        {
            Logger.Debug(this, "Transferred: PreviousSource = " + args.PreviousSource);
            Logger.Debug(this, "Transferred: CurrentSource = " + args.CurrentSource);
        }

        private void ConnectionOnStateChanged(PlayToConnection sender, PlayToConnectionStateChangedEventArgs args)
        {
            Logger.Debug(this, "StateChanged: PreviousState = " + args.PreviousState);
            Logger.Debug(this, "StateChanged: CurrentState = " + args.CurrentState);
            // Only Connected and Rendering count as active; any other state, such as Disconnected,
            // clears the flag.
            this.IsActive = args.CurrentState == PlayToConnectionState.Connected || args.CurrentState == PlayToConnectionState.Rendering;
        }

        private void ConnectionOnError(PlayToConnection sender, PlayToConnectionErrorEventArgs args)
        {
            if (args.Code == PlayToConnectionError.DeviceError || args.Code == PlayToConnectionError.DeviceNotResponding)
            {
                Logger.Debug(this, "Error occurred. Disconnecting.");
            }
            Logger.Debug(this, "Error: Message = " + args.Message);
        }
    }
}
