/*
 * Turns an incoming URI into in-app navigation: the injected protocol handler maps the URI to a
 * page type plus parameters. When the target is the main page, a mode parameter may first start a
 * side action, such as playing a radio station or opening a product popup. Navigation to the
 * mapped page follows in every mapped case, after any side action has been started. Radio playback
 * is handed to the dispatcher as an async lambda rather than awaited here, so Redirect returns
 * without waiting for playback.
 */
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Radio;
using Nokia.Entertainment.Music.Client.Models.Store;
using Nokia.Entertainment.Music.Client.PubSub;
using Nokia.Entertainment.Music.Client.Views;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Protocol;
using System;
using System.Linq;
using Nokia.Entertainment.Music.Client.Models.Radio.Create;

namespace Nokia.Entertainment.Music.Client.Models.Protocol
{
    internal sealed class ProtocolRedirector : IProtocolRedirector
    {
        [Inject]
        public IProtocolHandler ProtocolHandler { private get; set; }

        [Inject]
        public IEventAggregator EventAggregator { private get; set; }

        [Inject]
        public IDispatcher Dispatch { private get; set; }

        [Inject]
        public IRadioPlayer RadioPlayer { private get; set; }

        [Inject]
        public INavigation Navigation { private get; set; }

        /// <summary>
        /// Returns false only when the handler maps the URI to null; otherwise it navigates and
        /// returns true, whatever the mode was.
        /// </summary>
        public bool Redirect(Uri uri)
        {
            var result = false;

            var redirect = this.ProtocolHandler.MapUri(uri);

            if (redirect != null)
            {
                var parameters = redirect.Parameters;
                var mode = redirect.Parameters.TryGetMode();

                // Modes are only looked at for the main page; for any other page type the
                // parameters go straight to navigation.
                if (redirect.PageType == typeof(MainPage))
                {
                    // It's not a great design to have strings/switch/magic strings in code but is the
                    // best option to continue the development of the A2A at this moment
                    switch (mode)
                    {
                        case @"A2APlayMix":
                            {
                                PlayGarvaToStation(parameters.TryGetId());
                                break;
                            }
                        case @"A2ACreateMix":
                            {
                                PlayCreateRadioStation(parameters.TryGet(@"Artists"));
                                break;
                            }
                        // Both modes take the same path, which publishes a product-opened event
                        // for the id when the id is not empty.
                        case @"A2AAcquireProduct":
                        case @"A2AShowProduct":
                            {
                                ShowProductPopup(parameters.TryGetId());
                            }
                            break;
                    }
                }
                
                // Runs after the switch, so a mode with no matching case, or no mode at all, still
                // ends in plain navigation.
                Navigation.NavigateTo(redirect.PageType, (Nokia.Music.Features.Navigation.INavigationParameters)parameters);
                result = true;
            }

            return result;
        }

        private void ShowProductPopup(string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                var message = new ProductPageOpenedEvent { ProductId = id };

                Kernel_ProductPopupViewModel.Get();
                EventAggregator.Publish(message);
            }
        }

        private void PlayGarvaToStation(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                Logger.Warning(this, @"No mix Id specified in mix station protocol request");
                return;
            }

            var playSource = RadioPlaySource.CeeUri;

            // The lambda is passed to the dispatcher instead of being awaited, so this method
            // returns without waiting for playback to start.
            Dispatch.ToUiLazy(async () => await RadioPlayer.PlayGarvaToStationById(id, playSource));
        }

        private void PlayCreateRadioStation(string artists)
        {
            if (string.IsNullOrEmpty(artists))
            {
                Logger.Warning(this, @"No artists specified in create mix protocol request");
                return;
            }

            // Splits on commas with no trimming or filtering: "A,B" gives two artists named "A"
            // and "B", " B" keeps its leading space, and "A,,B" yields a middle artist with an
            // empty name.
            var createArtists =
                artists.Split(',')
                    .Select(a => new CreateArtistModel(Dispatch, a))
                    .Cast<ICreateArtist>()
                    .ToList();

            var playSource = RadioPlaySource.CeeCreateRequest;

            Dispatch.ToUiLazy(async () => await RadioPlayer.PlayCreateRadioStation(createArtists, playSource));
        }
    }
}
