/*
 * Backs the offline radio stations list: the base radio view model is pointed at the offline
 * station provider's collection, and the bulk actions on the selected stations become provider
 * calls. Delete and refresh each copy the current selection, start one provider task per station
 * and wait for all of them, while the offline action is refused. ShowOfflineWarningMessage checks
 * a requested addition against the user's offline entitlement limit and, when it would be
 * exceeded, shows a dialog whose action button runs ShowFlyout. The injected SettingFlyouts and
 * MusicAnalytics properties must be set before ShowFlyout runs.
 */
using Nokia.Entertainment.Music.Client.Models.Account;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Entertainment.Music.Client.Views.MyMusic;
using Nokia.Music;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.ApplicationModel.DataTransfer;
using Windows.UI.Xaml;
namespace Nokia.Entertainment.Music.Client.ViewModels.Radio
{
    internal sealed class RadioOfflineStationsViewModel : RadioViewModelBase
    {
        /// <summary>
        /// Set by injection; the getter is private, so only this class reads it.
        /// </summary>
        [Inject]
        public ISettingFlyouts SettingFlyouts
        {
            private get;
            set;
        }
        [Inject]
        public IMusicAnalytics MusicAnalytics
        {
            private get;
            set;
        }
        public RadioOfflineStationsViewModel(IDispatcher dispatcher, IUserEntitlements userEntitlements)
            : base(dispatcher, userEntitlements)
        {
        }
        protected override RadioPlaySource RadioSource
        {
            get
            {
                return RadioPlaySource.Offline;
            }
        }
        public override OptimisedObservableCollection<ObservableRadioStation> RadioStations
        {
            get
            {
                // Returns the provider's own collection rather than a copy, so this list changes
                // whenever the provider's collection changes.
                return base.OfflineRadioStationProvider.OfflineStations;
            }
        }
        public override bool ShowDelete
        {
            get
            {
                // Stations in this list are already offline, so delete is offered and the offline
                // action is hidden.
                return true;
            }
        }
        public override bool ShowOffline
        {
            get
            {
                return false;
            }
        }
        public override bool ShowRefresh
        {
            get
            {
                // Refresh is offered when at least one selected station is neither Downloading nor
                // Pending. With two selected stations, one Downloading and one in any other
                // status, All is false and refresh shows. With nothing selected, All over an empty
                // sequence is true, so refresh is hidden.
                IEnumerable<ObservableRadioStation> selectedItems = from x in this.RadioStations
                                                                    where x.IsSelected
                                                                    select x;
                return selectedItems != null && !selectedItems.All(delegate (ObservableRadioStation x)
                {
                    OfflineStationStatus offlineStatus = x.OfflineStatus;
                    return offlineStatus == OfflineStationStatus.Downloading || offlineStatus == OfflineStationStatus.Pending;
                });
            }
        }
        public override Task OfflineAsync()
        {
            // ShowOffline is false for this list, so callers are expected not to reach this.
            throw new NotSupportedException("OfflineAsync");
        }
        public override async Task DeleteAsync()
        {
            IList<Task> deleteTasks = new List<Task>();
            // The selection is copied into a list first, so the loop works on a fixed set of
            // stations rather than the live collection.
            foreach (ObservableRadioStation item in (
                from w in this.RadioStations
                where w.IsSelected
                select w).ToList())
            {
                deleteTasks.Add(base.OfflineRadioStationProvider.DeleteAsync(item));
            }
            // The deletes run concurrently. The returned task finishes only after every delete
            // ends, and it faults if any delete fails.
            await Task.WhenAll(deleteTasks);
        }
        public override async Task RefreshAsync()
        {
            IList<Task> refreshTasks = new List<Task>();
            foreach (ObservableRadioStation item in (
                from w in this.RadioStations
                where w.IsSelected
                select w).ToList())
            {
                refreshTasks.Add(base.OfflineRadioStationProvider.RefreshAsync(item));
            }
            await Task.WhenAll(refreshTasks);
        }
        /// <summary>
        /// Returns true when the limit would be exceeded and a dialog was shown, otherwise false.
        /// With a limit of 3 and 2 stations already offline, a count of 2 gives 4 &gt; 3 and shows
        /// the dialog, while a count of 1 gives 3, which is allowed.
        /// </summary>
        public async Task<bool> ShowOfflineWarningMessage(int count)
        {
            bool result;
            if (base.OfflineRadioStationProvider.OfflineStations.Count + count > base.UserEntitlements.OfflineLimit)
            {
                string message;
                // With stations already offline, the message states both the limit and the current
                // count; with none, a first-time message states only the limit.
                if (base.OfflineRadioStationProvider.OfflineStations.Count > 0)
                {
                    message = string.Format(Translation.HubOfflineDialogTooManyMixesBody, new object[]
                    {
                        base.UserEntitlements.OfflineLimit,
                        base.OfflineRadioStationProvider.OfflineStations.Count
                    });
                }
                else
                {
                    message = string.Format(Translation.HubOfflineDialogTooManyMixesFTUBody, base.UserEntitlements.OfflineLimit);
                }
                // Users eligible for a free trial get a FreeTrial button and others get
                // FindOutMore. Both buttons open the same flyout.
                if (base.Subscription.Status.IsEligibleForFreeTrialState())
                {
                    await base.MessageDialog.ShowAsync(message, string.Empty, new MessageDialogCommand[]
                    {
                        new MessageDialogCommand(MessageDialogCommandType.FreeTrial, new Action(this.ShowFlyout)),
                        new MessageDialogCommand(MessageDialogCommandType.Close)
                    });
                }
                else
                {
                    await base.MessageDialog.ShowAsync(message, string.Empty, new MessageDialogCommand[]
                    {
                        new MessageDialogCommand(MessageDialogCommandType.FindOutMore, new Action(this.ShowFlyout)),
                        new MessageDialogCommand(MessageDialogCommandType.Close)
                    });
                }
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }
        private void ShowFlyout()
        {
            if (base.Subscription.Status.IsEligibleForFreeTrialState())
            {
                // The promo-page event is logged only for free-trial-eligible users, and it is
                // logged before the flyout opens.
                this.MusicAnalytics.LogAction(AnalyticsEventType.FreeTrialShowPromoPage, null, false);
            }
            // base.GetType() still returns the runtime type of this instance.
            this.SettingFlyouts.ShowNokiaMusicPlusFlyout(true, base.GetType(), "ShowFlyout");
        }
    }
}
