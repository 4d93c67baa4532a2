/*
 * Wraps the Windows PeerFinder to list paired Bluetooth peers and to learn whether the Bluetooth
 * radio is on. GetPeers and IsBluetoothEnabled run a search. Success, or the device-not-connected
 * HResult, sets InitialRadioState. That property latches on its first write after construction or
 * Stop, and that first write raises InitialBluetoothStateEvent. FindAllPeersAsync wraps each found
 * peer in a DHPeerInformation and replaces the cached list under its SyncRoot. It returns a copy
 * of the list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Networking.Proximity;

namespace Nokia.DeviceHub.Common
{
    public class DHPeerFinder : IPeerFinder
    {
        /// <summary>
        /// HResult that IsBluetoothOffException takes to mean the radio is off; unchecked lets the
        /// unsigned hex literal be stored in an int.
        /// </summary>
        private const int ERROR_DEVICE_NOT_CONNECTED = unchecked((int)0x8007048F);

        // It tracks the bluetooth initial radio state
        private bool initialState = false;

        /// <summary>
        /// Latch flag: once true, later writes to InitialRadioState are ignored until Stop clears
        /// it.
        /// </summary>
        private bool initialStateUpdated = false;

        // This is state list that keeps the last successful find peers result.
        private PeerList latestFindPeerResult;

        public event InitialBluetoothStateReceived InitialBluetoothStateEvent;

        public DHPeerFinder()
        {
            latestFindPeerResult = new PeerList();
        }

        public class PeerList : List<IPeerInformation>
        {
            public readonly object SyncRoot = new object();
        }

        public bool InitialRadioState
        {
            get
            {
                return initialState;
            }

            private set
            {
                if (!initialStateUpdated)
                {
                    this.initialState = value;
                    this.initialStateUpdated = true;
                    // The event is raised from a task, so handlers run off the caller's thread,
                    // and only subscribers present when the task runs are called.
                    Task.Factory.StartNew(() =>
                    {
                        if (InitialBluetoothStateEvent != null)
                        {
                            InitialBluetoothStateEvent(this,
                                        new InitialBluetoothStateEventArgs(this.initialState));
                        }
                    });
                }
            }
        }

        public PeerDiscoveryTypes SupportedDiscoveryTypes
        {
            get
            {
                return PeerFinder.SupportedDiscoveryTypes;
            }
        }

        public IReadOnlyList<IPeerInformation> LatestFindPeerResult
        {
            get
            {
                // Hands out a snapshot, so callers cannot change the cached list.
                List<IPeerInformation> listCopy = new List<IPeerInformation>();   
                listCopy.AddRange(latestFindPeerResult);
                return listCopy;
            }
        }

        /// <summary>
        /// Clearing the latch lets the next search record the radio state again and raise the event
        /// again.
        /// </summary>
        public void Stop()
        {
            PeerFinder.Stop();

            // We always update the state before searching the Bluetooth devices
            initialStateUpdated = false;
        }

        public async Task<IReadOnlyList<IPeerInformation>> FindAllPeersAsync()
        {
            List<IPeerInformation> returnList = new List<IPeerInformation>();
            try
            {
                var peers = await GetPeers();
                lock (latestFindPeerResult.SyncRoot)
                {
                    latestFindPeerResult.Clear();
                    // When the search failed, GetPeers returned null. This loop then throws, and
                    // the catch below returns an empty list while the cache stays cleared.
                    foreach (PeerInformation peer in peers)
                    {
                        latestFindPeerResult.Add(new DHPeerInformation(peer));
                    }
                    //Added this else can have race condition with the latestFindPeerResult
                    returnList.AddRange(latestFindPeerResult);
                }
            } 
            catch (Exception) { }
            return returnList;
        }

        public async Task<bool> IsBluetoothEnabled()
        {
            // Asks PeerFinder for paired Bluetooth devices; the search result itself is not used,
            // only whether it throws.
            PeerFinder.AlternateIdentities["Bluetooth:Paired"] = string.Empty;
            try
            {
                await PeerFinder.FindAllPeersAsync();
            }
            catch (Exception ex)
            {
                // Any other exception falls through, so the method still reports Bluetooth as
                // enabled.
                if (IsBluetoothOffException(ex)) return false;
            }

            this.InitialRadioState = true;
            return true;
        }

        public bool IsBluetoothOffException(Exception e)
        {
            try
            {
                // Only this HResult counts as radio off; any other exception marks the radio as
                // on.
                if (e.HResult == ERROR_DEVICE_NOT_CONNECTED)
                {
                    InitialRadioState = false;
                    return true;
                }
                InitialRadioState = true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        protected async Task<IReadOnlyList<PeerInformation>> GetPeers()
        {
            IReadOnlyList<PeerInformation> returnList = null;
			PeerFinder.AlternateIdentities["Bluetooth:Paired"] = string.Empty;
            try
            {
                returnList = await PeerFinder.FindAllPeersAsync();
                //Indicate the success trigger on the bluetooth
                this.InitialRadioState = true;
            }
            catch (Exception ex)
            {
                IsBluetoothOffException(ex);
            }
            return returnList;
        }
    }
}
