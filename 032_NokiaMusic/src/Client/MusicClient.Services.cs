using System;
using System.Collections.Generic;
using System.Net.Http;
using Nokia.Music.Commands;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Commands.Account;
using Nokia.Music.Private.Commands.Home;
using Nokia.Music.Private.Commands.Media;
using Nokia.Music.Private.Commands.Payments;
using Nokia.Music.Private.Commands.Relationships;
using Nokia.Music.Private.Commands.Subscriptions;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Home;
using Nokia.Music.Private.Types.Media;
using Nokia.Music.Private.Types.Payments;
using Nokia.Music.Private.Types.Playlists;
using Nokia.Music.Private.Types.Relationships;
using Nokia.Music.Private.Types.Terms;
using Nokia.Music.Types;

namespace Nokia.Music
{
    /// <summary>
    /// The calls of the Android app's feature layer: home screen, media links, payments, genre
    /// relationships, terms, the client token and device registration.
    /// </summary>
    public sealed partial class MusicClient
    {
        public Task<Response<bool>> LogUserSessionAsync(Platform platform, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new LogUserSessionCommand { Platform = platform }, cancellationToken);
        }

        public Task<Response<AcquireSubscriptionResponse>> AcquireSubscriptionAsync(string offeringId, Platform platform, bool freeTrial, string packageId = null, string mcc = null, string mnc = null, Flow flow = Flow.Normal, CancellationToken? cancellationToken = null)
        {
            var command = new AcquireSubscriptionCommand
            {
                OfferingId = offeringId,
                Platform = platform,
                FreeTrial = freeTrial,
                PackageId = packageId,
                Mcc = mcc,
                Mnc = mnc,
                Flow = flow
            };
            return this.RunAsync(command, cancellationToken);
        }

        public Task<Response<StartPaymentResponse>> StartPaymentAsync(string offeringId, Platform platform, string mnc, ProviderId providerId, string hash, string requestId, string mcc, string packageId, bool isMobileDataConnection, string manufacturer, CancellationToken? cancellationToken = null)
        {
            var command = new StartPaymentCommand
            {
                OfferingId = Require(offeringId, "offeringId"),
                Platform = platform,
                Mnc = mnc,
                Mcc = mcc,
                ProviderId = providerId,
                Hash = hash,
                ClientRequestId = requestId,
                PackageId = packageId,
                IsMobileDataConnection = isMobileDataConnection,
                Manufacturer = manufacturer
            };
            return this.RunAsync(command, cancellationToken);
        }

        public Task<Response<TransactionStatus>> PaymentTransactionStatusAsync(string transactionId, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new PaymentTransactionStatusCommand { TransactionId = Require(transactionId, "transactionId") }, cancellationToken);
        }

        public Task<Response<HomeResponse>> GetHomescreenAsync(HomeRequest request, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetHomescreenCommand { Request = request }, cancellationToken);
        }

        public Task<Response<MediaLinksResponse>> GetMediaLinksAsync(SoundQuality quality, string[] ids, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetMediaLinksCommand { Quality = quality, Ids = ids }, cancellationToken);
        }

        public Task<Response<List<GenreRelationship>>> GetGenreRelationshipsAsync(CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GenreRelationshipsCommand(), cancellationToken);
        }

        public Task<Response<List<GenreRelationship>>> UpdateGenreRelationshipsAsync(IEnumerable<GenreRelationship> relationships, CancellationToken? cancellationToken = null)
        {
            if (relationships == null)
            {
                throw new ArgumentNullException("relationships");
            }

            return this.RunAsync(new GenreRelationshipsCommand { Relationships = relationships }, cancellationToken);
        }

        public Task<Response<TermsAndConditions>> GetTsAndCsAsync(CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetTsAndCsCommand(), cancellationToken);
        }

        public Task<Response<TokenResponse>> GetClientTokenAsync(Scope scopes, CancellationToken? cancellationToken = null)
        {
            var firstParty = this.FirstParty;
            var command = new GetClientTokenCommand
            {
                ConsumerKey = firstParty == null ? this._settings.ClientId : firstParty.ConsumerKey,
                Scopes = scopes
            };
            this.Prepare(command);
            return command.ExecuteAsync(cancellationToken);
        }

        public Task<Response> RegisterDeviceAsync(Platform platform, string deviceId, string timeZone, string language, string registrationId, CancellationToken? cancellationToken = null)
        {
            var command = new RegisterDeviceCommand
            {
                Platform = platform,
                DeviceId = Require(deviceId, "deviceId"),
                TimeZone = timeZone,
                Language = language,
                RegistrationId = registrationId
            };
            return this.RunAsync(command, cancellationToken);
        }

        public Task<Response<Nokia.Music.Private.Types.Acquire.RedeemVoucherResponse>> RedeemVoucherAsync(string voucherCode, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new RedeemVoucherCommand { VoucherCode = voucherCode }, cancellationToken);
        }

        public Task<ListResponse<UserPlaylist>> GetUserPlaylistsAsync(int startIndex = 0, int itemsPerPage = 100, CancellationToken? cancellationToken = null)
        {
            return this.ListAsync(new CatalogueListCommand<UserPlaylist>("users/{user}/playlists/", UserPlaylist.FromJToken), startIndex, itemsPerPage, cancellationToken);
        }

        public Task<Response<UserPlaylist>> SaveUserPlaylistAsync(UserPlaylist playlist, CancellationToken? cancellationToken = null)
        {
            if (playlist == null)
            {
                throw new ArgumentNullException("playlist");
            }

            bool isNew = string.IsNullOrEmpty(playlist.Id);
            var command = new UserActionCommand<UserPlaylist>(
                isNew ? HttpMethod.Post : HttpMethod.Put,
                isNew ? "users/{user}/playlists/" : "users/{user}/playlists/" + Uri.EscapeDataString(playlist.Id) + "/",
                UserPlaylist.FromJToken) { Body = playlist.ToJToken() };
            return this.RunAsync(command, cancellationToken);
        }

        public Task<Response<bool>> DeleteUserPlaylistAsync(string playlistId, CancellationToken? cancellationToken = null)
        {
            var command = new UserActionCommand<bool>(HttpMethod.Delete, "users/{user}/playlists/" + Escape(playlistId, "playlistId") + "/", null) { EmptyResult = true };
            return this.RunAsync(command, cancellationToken);
        }
    }
}
