/*
 * Drives device discovery over two kinds of discoverers: continuous ones, started together with no
 * time limit and left running until stopped, and periodic ones, run one at a time in a repeating
 * round. The periodic round is a chain. Each periodic discoverer's finish callback,
 * DelayedMoveToNextDiscoverer, schedules MoveToNextDiscoverer on the shared timer after a delay
 * chosen by the current DiscoveryMode, and that tick starts the next discoverer from the
 * enumerator. When the enumerator runs out, DiscoveryRoundFinished is raised with the round index
 * and the enumerator wraps to the first discoverer again. Devices found by either kind pass
 * through DeviceFound, which stamps them with the current round index before raising
 * DeviceDiscovered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.ContentProviders.Implementation;
using Nokia.DeviceHub.Discovery;
using Nokia.DeviceHub.Discovery.Bluetooth;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.Service.Updater;
using Nokia.DeviceHub.Utils;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    public class DeviceDiscoverer : IDeviceDiscovery, INotifyPropertyChanged, IDisposable, IDetailedControlDiscoverer
    {
        /// <summary>
        /// Passed as the timeout to each periodic discoverer's Discover call; continuous
        /// discoverers get -1 instead.
        /// </summary>
        private const int DISCOVERY_TIMEOUT = 5000;

        /// <summary>
        /// Amount of discovery ends
        /// </summary>
        private int discoveryCount;

        /// <summary>
        /// How many times after the creation requests to discovery have been started
        /// </summary>
        private int discoveryIndex;

        /// <summary>
        /// One timer serves the whole periodic round and holds at most one pending
        /// MoveToNextDiscoverer call, so a repeated finish callback stops it before starting it
        /// again, and StopPeriodicDiscoverers stops it so that no further discoverer is started.
        /// </summary>
        private ITimer delayedMoveTimer;

        /// <summary>
        /// Filled once in the constructor with the periodic entries of the discoverer list, in list
        /// order; that order is the order of every round, and its last item marks the round's end
        /// for the delay calculation.
        /// </summary>
        private List<IDiscoverer> periodicDiscoverers = new List<IDiscoverer>();

        /// <summary>
        /// Every discoverer given to the constructor; the continuous ones are filtered from it on
        /// each start and stop, and Reset goes over all of them.
        /// </summary>
        private IList<IDiscoverer> discoverers;

        /// <summary>
        /// Possible discovery modes (they describe how long discovery should be IsDiscovering or how often discovery should be started)
        /// </summary>
        private IList<DiscoveryMode> discoveryModes;

        /// <summary>
        /// Current discovery mode (based on it discovery behaves)
        /// </summary>
        private DiscoveryMode currentMode;

        /// <summary>
        /// Indicator of periodic discoverers. 
        /// false - periodic discoverers are not discovery devices
        /// true - periodic discoverers are discovery devices
        /// </summary>
        private bool isPeriodicDiscovering = false;

        /// <summary>
        /// Indicator of continuous discoverers. 
        /// false - continuous discoverers are not discovery devices
        /// true - continuous discoverers are discovery devices
        /// </summary>
        private bool isContinuousDiscovering = false;

        /// <summary>
        /// Flag of disposing
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Position within the current periodic round. It is null before the first start and after
        /// a stop that found a current discoverer, and both timer-driven handlers return early when
        /// it is null.
        /// </summary>
        private IEnumerator<IDiscoverer> discoveryEnum;

        /// <summary>
        /// Logging device for low-level info
        /// </summary>
        private ILogger logger;

        public event DeviceDiscoveredEventHandler DeviceDiscovered;

        public event DiscoveryRoundFinishedEventHandler DiscoveryRoundFinished;

        public event PropertyChangedEventHandler PropertyChanged;

        public DeviceDiscoverer(ILogger inLogger, IList<IDiscoverer> inDiscoverers, IList<DiscoveryMode> inModes, ITimer inDelayedMoveTimer, IDeviceUpdater inDeviceUpdater, int startIndex)
        {
            periodicDiscoverers.AddRange(inDiscoverers.Where(d => d.Type == DiscoveryType.Periodic));
            // startIndex is not the first round's number: StartPeriodicDiscoverers increments it
            // before the round begins, so startIndex 0 gives round 1.
            discoveryIndex = startIndex;
            discoveryModes = inModes;
            delayedMoveTimer = inDelayedMoveTimer;
            logger = inLogger;
            discoverers = inDiscoverers;
            
            discoveryCount = 0;
            // The initial mode is the first LowSpeed entry; First throws if inModes has none, so
            // the mode list must contain one.
            currentMode = discoveryModes.Where(m => m.DiscoverySpeed == DiscoverySpeed.LowSpeed).First();
        }

        /// <summary>
        /// True when either kind is running; both setters below raise PropertyChanged under this
        /// name rather than their own, and only when the value really changes.
        /// </summary>
        public bool IsDiscovering { get { return IsPeriodicDiscovering || IsContinuousDiscovering; } }

        public bool IsPeriodicDiscovering 
        { 
            get 
            { 
                return isPeriodicDiscovering; 
            } 
            set
            {
                if (isPeriodicDiscovering != value)
                {
                    isPeriodicDiscovering = value;
                    OnPropertyChanged("IsDiscovering");
                }
            }
        }

        public bool IsContinuousDiscovering 
        { 
            get 
            { 
                return isContinuousDiscovering; 
            } 
            set
            {
                if (isContinuousDiscovering != value)
                {
                    isContinuousDiscovering = value;
                    OnPropertyChanged("IsDiscovering");
                }
            }
        }

        /// <summary>
        /// Discover devices with choosed speed
        /// </summary>
        public void SetDiscoverySpeed(DiscoverySpeed speed)
        {
            // The same speed does nothing. While periodic discovery runs, a change restarts the
            // round from its first discoverer under a new round index; otherwise only the mode is
            // swapped and takes effect on the next start. A speed with no matching mode leaves the
            // current mode in place.
            if (currentMode.DiscoverySpeed != speed)
            {
                if (IsPeriodicDiscovering)
                {
                    StopPeriodicDiscoverers();
                    StartPeriodicDiscoverers(speed);
                }
                else
                {
                    SetSpeed(speed);
                }
            }
        }

        /// <summary>
        /// Start discovery with current speed
        /// </summary>
        public void Discover()
        {
            // Either kind running blocks this call, so when only continuous discovery is on,
            // periodic discovery has to be started through EnablePeriodicDiscoverers instead.
            if (IsDiscovering)
            {
                Tracer.Trace("DeviceDiscoverer: already discovering");
                return;
            }

            // Start continuous discoverer
            StartContinuousDiscoverers();

            // Start periodic discoverers
            StartPeriodicDiscoverers(currentMode.DiscoverySpeed);
        }

        /// <summary>
        /// Stops periodic and continuous discovery without full disposing
        /// </summary>
        public void Stop()
        {
            Tracer.Trace("DeviceDiscoverer: stopping");

            //stop periodic discoverers
            StopPeriodicDiscoverers();

            //stop continuous discoverers
            StopContinuousDiscoverers();
        }

        /// <summary>
        /// Reset discoverers and removes discovery status from them
        /// </summary>
        public void Reset()
        {
            // Stop runs before the resets, so the current periodic discoverer and all continuous
            // ones are told to stop before their state is cleared.
            Stop();

            foreach (var discoverer in discoverers)
            {
                discoverer.Reset();
            }
        }

        #region IDetailedControlDiscoverer

        /// <summary>
        /// Starts or stops continuous and periodic discovery
        /// </summary>
        /// <param name="enableContinuous">Starts continuous discovery</param>
        /// <param name="enablePeriodic">Starts periodic discovery</param>
        public void Discover(bool enableContinuous, bool enablePeriodic)
        {
            // Each half acts only when it changes that kind's state, so passing the current state
            // for a kind leaves it untouched.
            EnableContinuousDiscoverers(enableContinuous);
            EnablePeriodicDiscoverers(enablePeriodic);
        }

        /// <summary>
        /// Enables or disables continuous discovery
        /// </summary>
        /// <param name="enable">true - start continuous discovery</param>
        public void EnableContinuousDiscoverers(bool enable)
        {
            if (!IsContinuousDiscovering && enable)
            {
                StartContinuousDiscoverers();
            }
            else if (IsContinuousDiscovering && !enable)
            {
                StopContinuousDiscoverers();
            }
        }

        /// <summary>
        /// Enables or disables periodic discovery
        /// </summary>
        /// <param name="enable">true - start periodix discovery</param>
        public void EnablePeriodicDiscoverers(bool enable)
        {
            if (!IsPeriodicDiscovering && enable)
            {
                StartPeriodicDiscoverers(currentMode.DiscoverySpeed);
            }
            else if (IsPeriodicDiscovering && !enable)
            {
                StopPeriodicDiscoverers();
            }
        }

        #endregion

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Only the round enumerator is released here; discoverers and the timer are not
                // stopped, which is what Stop does.
                if (disposing && discoveryEnum != null)
                {
                    discoveryEnum.Dispose();
                }
                disposed = true;
            }
        }

        private void StartPeriodicDiscoverers(DiscoverySpeed speed)
        {
            if (IsPeriodicDiscovering)
            {
                Tracer.Trace("DeviceDiscoverer: periodic already discovering");
                return;
            }
            // The flag is set before the first tick, because MoveToNextDiscoverer reads it at each
            // round end to decide whether to continue.
            IsPeriodicDiscovering = true;
            // Each start opens a new round index, so devices stamped afterwards are told apart
            // from those of the interrupted round; e.g. stopping in round 4 and starting again
            // gives round 5.
            ++discoveryIndex;
            if (discoveryModes.Any(m => m.DiscoverySpeed == speed))
            {
                currentMode = discoveryModes.Where(m => m.DiscoverySpeed == speed).First();
            }

            // discoveryCount counts timer ticks since this start and is not reset at round ends;
            // GetDiscoveryDelay receives it together with whether the current discoverer is the
            // last one.
            discoveryCount = 0;
            discoveryEnum = periodicDiscoverers.GetEnumerator();
            // A null discoverer marks this kick-off call: it passes the ownership check and does
            // not count as an extension, so the first discoverer is scheduled after the mode's
            // delay rather than started at once.
            DelayedMoveToNextDiscoverer(null, new DiscoveryFinishedArgs(true, string.Empty));
        }

        private void SetSpeed(DiscoverySpeed speed)
        {
            if (discoveryModes.Any(m => m.DiscoverySpeed == speed))
            {
                currentMode = discoveryModes.Where(m => m.DiscoverySpeed == speed).First();
            }
        }

        private void StopPeriodicDiscoverers()
        {
            Tracer.Trace("StopPeriodicDiscoverers");

            if (delayedMoveTimer.IsRunning)
            {
                delayedMoveTimer.Stop();
            }
            // The current discoverer is stopped and the enumerator dropped only when Current is
            // set; otherwise the enumerator is kept, but with the timer stopped nothing advances
            // it.
            if (discoveryEnum != null && discoveryEnum.Current != null)
            {
                discoveryEnum.Current.Stop();
                discoveryEnum.Dispose();
                discoveryEnum = null;
            }
            IsPeriodicDiscovering = false;
        }

        private void ContinousDiscovererFinished(IDiscoverer discoverer, DiscoveryFinishedArgs args)
        {
            // Continuous discoverers are not restarted when they finish; their end is only traced.
            Tracer.Trace("Continuous discoverer: " + discoverer.Name + " is closing");
        }

        /// <summary>
        /// Event handler for when one discoverer is closing
        /// </summary>
        /// <param name="discoverer">discoverer that is closing</param>
        /// <param name="args">event arguments</param>
        private void DelayedMoveToNextDiscoverer(IDiscoverer discoverer, DiscoveryFinishedArgs args)
        {
            if (discoveryEnum == null)
            {
                Tracer.Trace("DeviceDiscoverer: DelayedMoveToNextDiscoverer enumerator null");
                return;
            }

            // Finish callbacks from a discoverer other than the current one are ignored, so a late
            // callback from an earlier discoverer cannot move the round forward.
            if (discoveryEnum.Current != discoverer && discoverer != null)
            {
                Tracer.Trace("DeviceDiscoverer: " + discoverer.Name + " is behaving bad");
                return;
            }

            // A finish from the current discoverer while a move is already pending replaces that
            // move: the timer is stopped and started again with a fresh delay, so the same
            // discoverer never advances the round twice.
            if (delayedMoveTimer.IsRunning && discoverer != null)
            {
                Tracer.Trace("DeviceDiscoverer: " + discoverer.Name + " extends its discovery");
                delayedMoveTimer.Stop();
            }
            // The delay depends on the mode, on whether the current discoverer closes the round,
            // and on the tick count; at the kick-off the count is 0.
            int delay = currentMode.GetDiscoveryDelay(LastDiscoverer(), discoveryCount);

            // The tuple reaches MoveToNextDiscoverer as userState, which does not read it. A
            // failed start is only traced, and no other path schedules the move.
            bool success = delayedMoveTimer.Start(MoveToNextDiscoverer, delay, new Tuple<IDiscoverer, DiscoveryFinishedArgs>(discoverer, args));
            if (!success)
            {
                Tracer.Trace("DeviceDiscoverer: Failed to start timer");
            }
        }

        /// <summary>
        /// Compares the current discoverer with the last periodic one; any exception, such as
        /// Last() on an empty list, is treated as being at the round end.
        /// </summary>
        private bool LastDiscoverer()
        {
            try
            {
                return discoveryEnum.Current == periodicDiscoverers.Last();
            }
            catch
            {
            }
            //error, assume closing round
            return true;
        }

        /// <summary>
        /// Event hadler for timer's tick
        /// </summary>
        /// <param name="userState">Tuple with parameters from the last closed dicsoverer <IDiscoverer, DiscoveryFinishedArgs></param>
        private void MoveToNextDiscoverer(object userState)
        {
            if (discoveryEnum == null)
            {
                Tracer.Trace("DeviceDiscoverer: MoveToNextDiscoverer enumerator null");
                return;
            }

            // Counted before MoveNext, so after the first tick the next delay calculation receives
            // count 1.
            ++discoveryCount;
            if (!discoveryEnum.MoveNext())
            {
                // end of round
                discoveryEnum.Reset();
                // The enumerator has just been rewound so the same discoverers run again. Handlers
                // get the index of the round that just ended, and the index is raised afterwards;
                // e.g. round 1 reports 1 and devices found next are stamped 2.
                if (DiscoveryRoundFinished != null)
                {
                    Tracer.Trace("DeviceDiscoverer: Finishing round " + discoveryIndex, TRACE_ZONE.CONTENTPROVIDERS_ZONE);
                    DiscoveryRoundFinished(this, new DiscoveryRoundFinishedEventArgs(discoveryIndex));
                }
                ++discoveryIndex;

                // parent may have stopped discovery already (while syncing etc)
                if (!IsPeriodicDiscovering)
                {
                    // The flag is checked rather than the enumerator, because the round event
                    // above runs its handlers synchronously and they may have stopped periodic
                    // discovery; returning without starting a discoverer ends the chain.
                    return;
                }

                // After a rewind, MoveNext fails only when there are no periodic discoverers, in
                // which case the tick ends with this exception right after the round event.
                if (!discoveryEnum.MoveNext())
                {
                    Tracer.Trace("DeviceDiscoverer: couldn't move to the next discoverer");
                    throw new Exception("DeviceDiscoverer: Cannot move to the next Discoverer");
                }
            }

            // The discoverer gets DelayedMoveToNextDiscoverer as its finish callback, which closes
            // the loop: its finish schedules the next tick.
            discoveryEnum.Current.Discover(DISCOVERY_TIMEOUT, DeviceFound, DelayedMoveToNextDiscoverer);
        }

        private void StartContinuousDiscoverers()
        {
            if (!IsContinuousDiscovering)
            {
                IsContinuousDiscovering = true;
                Tracer.Trace("DeviceDiscoverer: Starting continuous discoverer");
                // The continuous subset is filtered from the full list on each call; busy
                // discoverers are skipped, but the flag is still set.
                var continuousDiscoverers = discoverers.Where(d => d.Type == DiscoveryType.Continuous);
                foreach (var discoverer in continuousDiscoverers)
                {
                    if (discoverer.IsBusy == false)
                    {
                        discoverer.Discover(-1, DeviceFound, ContinousDiscovererFinished);
                    }
                }
                return;
            }
            Tracer.Trace("DeviceDiscoverer: continuous discoverer already started");
        }

        private void StopContinuousDiscoverers()
        {
            Tracer.Trace("DeviceDiscoverer: Stopping continuous discoverer");
            var continuousDiscoverers = discoverers.Where(d => d.Type == DiscoveryType.Continuous);
            foreach (var discoverer in continuousDiscoverers)
            {
                // Stop is called on every continuous discoverer, including any skipped at start
                // for being busy.
                discoverer.Stop();
            }
            IsContinuousDiscovering = false;
        }

        private void DeviceFound(IDevice device)
        {
            // Both kinds report through here. The device is stamped with the round index only when
            // DeviceDiscovered has a subscriber; without one, LastSeenDiscoveryIndex keeps its
            // previous value.
            if (DeviceDiscovered != null)
            {
                //keep track of which "round" of discovery this device was seen at
                device.LastSeenDiscoveryIndex = discoveryIndex;

                DeviceDiscovered(this, new DeviceDiscoveredEventArgs(device));
            }
        }

        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
