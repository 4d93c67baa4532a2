using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Download;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Types;
using PlatformDevice = Nokia.Music.Features.Platform.IDevice;

namespace Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory
{
    /// <summary>
    /// The user's history of navigations and downloads, stamped with the client and device, batched for the
    /// music service under the account's user (only when the user allows history to be recorded).
    /// </summary>
    public sealed class UserHistoryAnalytics : IUserHistoryAnalytics
    {
        private readonly PlatformDevice _device;
        private readonly Nokia.Music.Features.UserHistory.IAnalyticsSettings _settings;
        private readonly UserEventClientType _clientType;
        private readonly IAccount _account;
        private readonly Nokia.Music.Features.NetworkInformation.IDeviceNetworkInformation _network;
        private readonly IUserHistoryBatcher _batcher;
        private readonly string _clientVersion;

        public UserHistoryAnalytics(
            PlatformDevice device,
            Nokia.Music.Features.UserHistory.IAnalyticsSettings settings,
            UserEventClientType clientType,
            IAccount account,
            Nokia.Music.Features.NetworkInformation.IDeviceNetworkInformation network,
            IUserHistoryBatcher batcher,
            string clientVersion)
        {
            _device = device;
            _settings = settings;
            _clientType = clientType;
            _account = account;
            _network = network;
            _batcher = batcher;
            _clientVersion = clientVersion;
        }

        public void RegisterEventGenerator(INavigating navigating)
        {
            navigating.Navigating += fields => this.Record(this.Create(UserEventAction.NavigateTo, fields, null));
        }

        public void RegisterEventGenerator(IDownloading downloading)
        {
            downloading.DownloadingMix += (mix, offset, fields, initiator, playSessionId) =>
            {
                var userEvent = this.Create(UserEventAction.Download, fields, initiator);
                userEvent.Target = UserEventTarget.Mix;
                userEvent.Mix = mix;
                userEvent.Offset = offset;
                userEvent.PlaySessionId = playSessionId;
                this.Record(userEvent);
            };
            downloading.DownloadingTrack += (product, offset, fields, initiator) =>
            {
                var userEvent = this.Create(UserEventAction.Download, fields, initiator);
                userEvent.Target = UserEventTarget.Track;
                userEvent.Product = product;
                userEvent.Offset = offset;
                this.Record(userEvent);
            };
        }

        public Task FlushAsync()
        {
            if (!string.IsNullOrEmpty(_account.Id))
            {
                _batcher.SendUserHistories(_account.Id);
            }

            return Task.FromResult(0);
        }

        private UserEvent Create(UserEventAction action, NavigationFields fields, UserEventInitiator? initiator)
        {
            var userEvent = new UserEvent
            {
                Action = action,
                DateTime = DateTime.UtcNow,
                ClientType = _clientType,
                ClientVersion = _clientVersion,
                Territory = _account.Territory,
                DeviceId = _device != null ? _device.DeviceId : null,
                Imei = _device != null ? _device.Imei : null,
                DeviceModel = _device != null ? _device.Model : null,
                Manufacturer = _device != null ? _device.Manufacturer : null,
                Connection = _network != null ? _network.NetworkConnectionType : ConnectionType.Unknown
            };
            if (initiator.HasValue)
            {
                userEvent.Initiator = initiator.Value;
            }

            if (fields != null)
            {
                userEvent.SourceUri = fields.SourceUri;
                userEvent.SourcePage = fields.SourcePage.ToString();
                userEvent.SourceSubPage = fields.SourceSubPage.ToString();
                userEvent.SourceControl = fields.SourceControl.ToString();
                userEvent.SourceTag = fields.SourceTag;
                userEvent.NavigateUri = fields.NavigateUri;
                userEvent.NavigatePage = fields.NavigatePage.ToString();
                userEvent.NavigateSubPage = fields.NavigateSubPage.ToString();
            }

            return userEvent;
        }

        private void Record(UserEvent userEvent)
        {
            if (_settings != null && !_settings.MusicAnalyticsEnabled)
            {
                return;
            }

            string userId = _account.Id;
            if (!string.IsNullOrEmpty(userId))
            {
                _batcher.AddUserHistory(userId, userEvent, false);
            }
        }
    }
}
