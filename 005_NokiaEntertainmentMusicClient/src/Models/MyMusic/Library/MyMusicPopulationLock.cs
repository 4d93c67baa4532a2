namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Library
{
    using Nokia.Entertainment.Music.Client.Strings;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Utilities;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Implements a lock that can be used for multiple purposes. It gathers/notifies information
    /// about process progress, has no media event, and ongoing operation status.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Agreed with Pat")]
    internal sealed class MyMusicPopulationLock : NotifyPropertyChangedBase, IMyMusicPopulationLock
    {
        /// <summary>
        /// True if there were changes made
        /// </summary>
        private bool _changesMade = false;

        /// <summary>
        /// True if we found at least one file and it's still working trough them
        /// </summary>
        private bool _hasInformation = false;

        /// <summary>
        /// True if the device has no media.
        /// </summary>
        private bool _hasNoMedia = false;

        /// <summary>
        /// Processed songs
        /// </summary>
        private uint _processedSongs = 0;

        /// <summary>
        /// Progress value
        /// </summary>
        private double _progress = 0;

        /// <summary>
        /// True if should we show any progress
        /// </summary>
        private bool _showProgress = false;

        /// <summary>
        /// Status message
        /// </summary>
        private string _statusMessage;

        /// <summary>
        /// Total deleted files
        /// </summary>
        private uint _totalDeletedFiles = 0;

        /// <summary>
        /// Total amount of songs
        /// </summary>
        private uint _totalSongs = 0;

        /// <summary>
        /// True if there's some kind of operation
        /// </summary>
        private bool _isOperationInProgress = false;

        /// <summary>
        /// True if a the notification was immediately
        /// </summary>
        private bool _notifiedImmediatly = false;

        /// <summary>
        /// My Music filter enabled
        /// </summary>
        private bool _myMusicFilterEnabler = false;

        /// <summary>
        /// Delay for SetHasInformation
        /// </summary>
        private long _setHasInformationDelay = 0;

        /// <summary>
        /// Delay for SetHasNoMedia
        /// </summary>
        private long _setHasNoMediaDelay = 0;

        /// <summary>
        /// Event for changing lock state
        /// </summary>
        private EventHandler<MyMusicPopulationLockArgs> LockChangedEvent;

        /// <summary>
        /// Initializes a new instance of the MyMusicPopulationLock class.
        /// </summary>
        /// <param name="dispatcher">Dispatcher</param>
        public MyMusicPopulationLock(IDispatcher dispatcher)
            : base(dispatcher)
        {
            // The status text starts empty rather than null so bindings never see null before the
            // first scan.
            this._statusMessage = string.Empty;
            // HasInformation starts true, so the library looks busy until End or a scan that
            // already populated clears it; this write bypasses the delayed setter and raises no
            // notification.
            this._hasInformation = true;
        }

        /// <summary>
        /// Event for changing lock state
        /// </summary>
        public event EventHandler<MyMusicPopulationLockArgs> LockChanged
        {
            // Lock-free subscribe: retries CompareExchange until no other thread swapped the
            // delegate in between, so concurrent adds are never lost.
            add
            {
                EventHandler<MyMusicPopulationLockArgs> oldEvent;
                EventHandler<MyMusicPopulationLockArgs> thisEvent = this.LockChangedEvent;

                do
                {
                    oldEvent = thisEvent;
                    thisEvent = Interlocked.CompareExchange(ref this.LockChangedEvent, oldEvent + value, oldEvent);
                }
                while (thisEvent != oldEvent);
            }

            // Same retry loop as add; removing a handler that is not subscribed leaves the
            // delegate unchanged.
            remove
            {
                EventHandler<MyMusicPopulationLockArgs> oldEvent;
                EventHandler<MyMusicPopulationLockArgs> thisEvent = this.LockChangedEvent;

                do
                {
                    oldEvent = thisEvent;
                    thisEvent = Interlocked.CompareExchange(ref this.LockChangedEvent, oldEvent - value, oldEvent);
                }
                while (thisEvent != oldEvent);
            }
        }

        /// <summary>
        /// Gets a value indicating whether property is set
        /// </summary>
        public bool HasInformation
        {
            get
            {
                return this._hasInformation;
            }

            // Goes through the delayed setter, so setting true takes effect about a second later
            // while setting false applies at once.
            private set
            {
                this.SetHasInformationDelay(value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether property is set
        /// </summary>
        public bool HasNoMedia
        {
            get
            {
                return this._hasNoMedia;
            }

            // Same delayed semantics as HasInformation: true lands after about a second, false
            // immediately.
            private set
            {
                this.SetHasNoMediaDelay(value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the filter should be enabled in the UI
        /// </summary>
        public bool MyMusicFilterEnabler
        {
            get
            {
                return this._myMusicFilterEnabler;
            }

            private set
            {
                this.SetProperty(ref this._myMusicFilterEnabler, value, "MyMusicFilterEnabler");
            }
        }

        /// <summary>
        /// Gets a value indicating whether an operation is ongoing
        /// </summary>
        public bool IsOperationInProgress
        {
            get
            {
                return this._isOperationInProgress;
            }

            private set
            {
                this.SetProperty(ref this._isOperationInProgress, value, "IsOperationInProgress");
            }
        }

        /// <summary>
        /// Gets a value indicating whether property is set
        /// </summary>
        public bool ChangesMade
        {
            get
            {
                return this._changesMade;
            }

            private set
            {
                this.SetProperty(ref this._changesMade, value, "ChangesMade");
            }
        }

        /// <summary>
        /// Gets a value indicating whether property is set
        /// </summary>
        public bool ShowProgress
        {
            get
            {
                return this._showProgress;
            }

            private set
            {
                this.SetProperty(ref this._showProgress, value, "ShowProgress");
            }
        }

        /// <summary>
        /// Gets a value indicating progress (from 0.0 to 1.0)
        /// </summary>
        public double Progress
        {
            get
            {
                return this._progress;
            }

            private set
            {
                this.SetProperty(ref this._progress, value, "Progress");
            }
        }

        /// <summary>
        /// Gets total deleted files
        /// </summary>
        public uint TotalDeletedFiles
        {
            get
            {
                return this._totalDeletedFiles;
            }

            private set
            {
                this.SetProperty(ref this._totalDeletedFiles, value, "TotalDeletedFiles");
            }
        }

        /// <summary>
        /// Gets total number of songs
        /// </summary>
        public uint TotalSongs
        {
            get
            {
                return this._totalSongs;
            }

            private set
            {
                // Status and progress are recomputed only when the total actually changes.
                if (this.SetProperty(ref this._totalSongs, value, "TotalSongs"))
                {
                    this.UpdateStatusMessageFromProgress();
                    this.CalculateProgress();
                }
            }
        }

        /// <summary>
        /// Gets the status message
        /// </summary>
        public string StatusMessage
        {
            get
            {
                return this._statusMessage;
            }

            private set
            {
                this.SetProperty(ref this._statusMessage, value, "StatusMessage");
            }
        }

        /// <summary>
        /// Gets total number of processed songs
        /// </summary>
        public uint ProcessedSongs
        {
            get
            {
                return this._processedSongs;
            }

            private set
            {
                // Recomputes status text and progress only when the count actually changed, so a
                // zero increment raises nothing.
                if (this.SetProperty(ref this._processedSongs, value, "ProcessedSongs"))
                {
                    this.UpdateStatusMessageFromProgress();
                    this.CalculateProgress();
                }
            }
        }

        /// <summary>
        /// Begins operation
        /// </summary>
        public void Begin()
        {
            // Begin and End must alternate; a second Begin without End throws instead of silently
            // resetting a running scan.
            if (this.IsOperationInProgress)
            {
                throw new InvalidOperationException("Lock is already acquired!");
            }

            this.IsOperationInProgress = true;
            // Reset runs after the flag is raised, so observers see the operation start before
            // counters clear.
            this.Reset();
        }

        /// <summary>
        /// Starts enumeration
        /// </summary>
        /// <param name="hasPopulated">True if population has been done.</param>
        public void NotifyEnumerationStart(bool hasPopulated)
        {
            this.StatusMessage = hasPopulated
                                     ? Translation.MyMusicDatabaseProgressChangesFoundMessage
                                     : Translation.MyMusicDatabaseProgressScanningFTUMessage;
            // A first-ever scan (nothing populated yet) is announced at once as changing; a rescan
            // waits for NotifyChangesMade to announce changes.
            this._notifiedImmediatly = !hasPopulated;
            this.HasInformation = this._notifiedImmediatly;

            // Begin signals a start.
            EventHandler<MyMusicPopulationLockArgs> handler = this.LockChangedEvent;
            if (handler != null)
            {
                handler(this, MyMusicPopulationLockArgs.Begin(this._notifiedImmediatly));
            }
        }

        /// <summary>
        /// Ends operation
        /// </summary>
        public void End()
        {
            // End without a matching Begin throws.
            if (!this.IsOperationInProgress)
            {
                throw new InvalidOperationException("Lock is not acquired!");
            }

            this.IsOperationInProgress = false;
            // Clearing HasInformation is immediate and also cancels any pending delayed set to
            // true.
            this.HasInformation = false;
            EventHandler<MyMusicPopulationLockArgs> handler = this.LockChangedEvent;
            if (handler != null)
            {
                // The event carries whether any change was reported during this operation.
                handler(this, MyMusicPopulationLockArgs.End(this.ChangesMade));
            }
        }

        /// <summary>
        /// Notifies if has no media
        /// </summary>
        /// <param name="hasNoMedia">True if has no media</param>
        public void NotifyHasNoMedia(bool hasNoMedia)
        {
            this.HasNoMedia = hasNoMedia;
        }

        /// <summary>
        /// Notifies changes
        /// </summary>
        public void NotifyChangesMade()
        {
            // Only the first change per operation raises anything; later calls are no-ops until
            // Reset.
            if (!this.ChangesMade)
            {
                this.ChangesMade = true;

                // When a notifiation was immediately, the change status has already been noitified.
                if (!this._notifiedImmediatly)
                {
                    this.HasInformation = true;

                    EventHandler<MyMusicPopulationLockArgs> handler = this.LockChangedEvent;
                    if (handler != null)
                    {
                        handler(this, MyMusicPopulationLockArgs.Changing());
                    }
                }
            }
        }

        /// <summary>
        /// Notifies processed
        /// </summary>
        /// <param name="processedCount">Amount of processed songs</param>
        public void NotifyProcessed(uint processedCount)
        {
            // Counts accumulate across calls; uint addition wraps silently on overflow in the
            // default unchecked context.
            this.ProcessedSongs += processedCount;
        }

        /// <summary>
        /// Resets variables
        /// </summary>
        private void Reset()
        {
            // HasInformation is not reset here; it keeps its value from before Begin until
            // NotifyEnumerationStart or End.
            this._notifiedImmediatly = false;
            this.ChangesMade = false;
            this.HasNoMedia = false;
            this.Progress = 0;
            this.ShowProgress = false;
            this.StatusMessage = string.Empty;
            // Zeroing processed before total keeps progress at 0 and the status text unchanged
            // during the reset, since UpdateStatusMessageFromProgress skips a zero total.
            this.ProcessedSongs = 0;
            this.TotalSongs = 0;
            this.TotalDeletedFiles = 0;
        }

        /// <summary>
        /// Notifies total
        /// </summary>
        /// <param name="count">Amount of total songs</param>
        public void NotifyTotal(uint count)
        {
            this.TotalSongs = count;
        }

        /// <summary>
        /// Notify grouping
        /// </summary>
        public void NotifyGrouping()
        {
            this.ShowProgress = false;
            this.StatusMessage = Translation.MyMusicDatabaseProgressChangesFoundMessage;
        }

        /// <summary>
        /// Notifies files has been deleted
        /// </summary>
        /// <param name="deletedFileCount">The amount of files deleted</param>
        public void NotifyFilesDeleted(uint deletedFileCount)
        {
            // The count replaces any earlier value rather than adding to it.
            this.TotalDeletedFiles = deletedFileCount;
            this.NotifyChangesMade();
            // Set after NotifyChangesMade so this message is what remains shown.
            this.StatusMessage = Translation.MyMusicDatabaseProgressChangesFoundMessage;
        }

        /// <summary>
        /// Calculates progress
        /// </summary>
        private void CalculateProgress()
        {
            double realProgress;

            // A zero total would divide by zero, giving NaN or infinity, so progress is forced to
            // 0.
            if (this.TotalSongs == 0)
            {
                realProgress = 0;
            }
            else
            {
                // Example: 25 processed of 100 total gives 0.25; more processed than total is
                // clamped to 1.0.
                realProgress = (double)this.ProcessedSongs / this.TotalSongs;

                if (realProgress <= 0)
                {
                    realProgress = 0;
                }
                else if (realProgress >= 1.0)
                {
                    realProgress = 1.0;
                }
            }

            this.Progress = realProgress;
            // The progress bar shows only mid-scan, so it is hidden at 0 and once complete.
            this.ShowProgress = realProgress > 0 && realProgress < 1.0;
        }

        /// <summary>
        /// Update status message
        /// </summary>
        private void UpdateStatusMessageFromProgress()
        {
            // With no total known the previous status message is left in place.
            if (this.TotalSongs > 0)
            {
                // The format string takes processed as {0} and total as {1}.
                this.StatusMessage = string.Format(Translation.MyMusicDatabaseProgressProcessingSongsMessage, this.ProcessedSongs, this.TotalSongs);
            }
        }

        /// <summary>
        /// Sets has information with a delay to avoid locks when it has not changed.
        /// </summary>
        /// <param name="value">The new value.</param>
        private async void SetHasInformationDelay(bool value)
        {
            // False applies at once and invalidates any pending true by zeroing the stamp.
            if (!value)
            {
                this._setHasInformationDelay = 0;
                if (this.SetProperty(ref this._hasInformation, false, "HasInformation"))
                {
                    this.SetMyMusicFilterEnabler();
                }

                return;
            }

            // The tick stamp acts as a generation token: a later call overwrites it, so only the
            // latest true within the second takes effect.
            var now = DateTime.UtcNow.Ticks;
            this._setHasInformationDelay = now;
            // The delay keeps short scans from flickering the busy state on and off.
            await Task.Delay(1000);
            // If End or a newer call changed the stamp during the wait, this stale request is
            // dropped.
            if (now == this._setHasInformationDelay)
            {
                this.SetProperty(ref this._hasInformation, true, "HasInformation");
                // Unlike the false path, the filter is recomputed even when the value did not
                // change.
                this.SetMyMusicFilterEnabler();
            }
        }

        /// <summary>
        /// Sets has no media with a delay to avoid locks when it has not changed.
        /// </summary>
        /// <param name="value">The new value.</param>
        private async void SetHasNoMediaDelay(bool value)
        {
            if (!value)
            {
                this._setHasNoMediaDelay = 0;
                if (this.SetProperty(ref this._hasNoMedia, false, "HasNoMedia"))
                {
                    this.SetMyMusicFilterEnabler();
                }

                return;
            }

            // Same generation-token scheme as SetHasInformationDelay; a false call in the meantime
            // cancels this one.
            var now = DateTime.UtcNow.Ticks;
            this._setHasNoMediaDelay = now;
            await Task.Delay(1000);
            if (now == this._setHasNoMediaDelay)
            {
                if (this.SetProperty(ref this._hasNoMedia, true, "HasNoMedia"))
                {
                    this.SetMyMusicFilterEnabler();
                }
            }
        }

        /// <summary>
        /// Sets the MyMusic enabler.
        /// </summary>
        private void SetMyMusicFilterEnabler()
        {
            // The filter is enabled while information is arriving or when the device has no music.
            this.MyMusicFilterEnabler = this.HasInformation || this.HasNoMedia;
        }
    }
}
