/*
 * Keeps a set of device backing objects, each matched to a Bluetooth capability by converting its
 * "bt-device-mac-address" property to the ulong Uid. Objects come from the injected creator, are
 * retried after a delay when creation returns null, and are disposed when removed or cleared.
 * CreateBackingObject runs entirely under createLock, so two creation calls cannot both miss the
 * lookup and add a duplicate. The list has its own AsyncLock, taken briefly for lookups, adds,
 * removals and refreshes. Dispose sets a flag that in-flight creation checks after each await, so
 * it returns null rather than adding to a cleared store.
 */
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.Utils
{
    public class DeviceBackingObjectStore : IBackingObjectStore, IObjectTracker, IDisposable
    {
        /// <summary>
        /// Value handed to the delayer between failed creation attempts.
        /// </summary>
        private const int ReTryDelay = 2000;
        /// <summary>
        /// Counts total creator calls, not retries after the first: starting at 3, the tries go 3→2
        /// (delay), 2→1 (delay), 1→0 (stop). That makes three calls and two delays.
        /// </summary>
        private const int MaxReTryAttempts = 3;

        #region Fields

        /// <summary>
        /// The list carries its own lock, so the lock is released together with the list when the
        /// list is disposed.
        /// </summary>
        private class BackingObjectList : List<IDeviceBackingObject>, IDisposable
        {
            public readonly AsyncLock SyncRoot = new AsyncLock();

            public void Dispose()
            {
                Dispose(true);
            }

            protected virtual void Dispose(bool dispose)
            {
                SyncRoot.Dispose();
            }
        }

        BackingObjectList backingObjects = new BackingObjectList();
        /// <summary>
        /// Held for the whole of CreateBackingObject, so lookup-then-create is one step for
        /// creators.
        /// </summary>
        AsyncLock createLock = new AsyncLock();

        IPeerFinder peerfinder;
        /// <summary>
        /// Set once by Dispose and read by CreateBackingObject after its awaits.
        /// </summary>
        bool disposed;
        ITaskDelayer delayer;
        IBackingObjectCreator objectCreator;
        #endregion

        #region Constructor/Dtor

        public DeviceBackingObjectStore(IPeerFinder peerfinder, IBackingObjectCreator backingObjCreator, ITaskDelayer delayer)
        {
            this.delayer = delayer;
            this.objectCreator = backingObjCreator;
            this.peerfinder = peerfinder;
        }

        #endregion

        #region Methods

        #region Public methods

        #region events
        public event BackingObjectAddedEvent BackingObjectAdded;
        public event BackingObjectRemovedEvent BackingObjectRemoved;
        #endregion

        /// <summary>
        /// Disposes and drops every object, then forces a full collection and waits for pending
        /// finalizers before returning.
        /// </summary>
        public void Unload()
        {
            ClearBackingObjects();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Tracer.Trace("*** GC Done ***");
        }

        public int Count
        {
            // Reads the list without taking SyncRoot.
            get { return backingObjects.Count; }
        }

        public async Task RefreshDeviceStatuses()
        {
            // Holding the list lock means adds and removals wait until every object has refreshed.
            using (await backingObjects.SyncRoot.LockAsync())
            {
                foreach (var bo in backingObjects)
                {
                    bo.RefreshDeviceStatus();
                }
            }
        }

        /// <summary>
        /// True only when a tracked object for the capability's MAC exists and reports IsConnected;
        /// a missing key, no match or any exception gives false.
        /// </summary>
        public bool IsTrackedByBackingObject(ICapability capa)
        {
            IDeviceBackingObject bo = null;
            try
            {
                if (!capa.Properties.ContainsKey("bt-device-mac-address"))
                    return false;
                // Matches on the numeric Uid, so differently formatted strings for the same
                // address find the same object.
                bo = backingObjects.Where(o => o.Uid == capa.Properties["bt-device-mac-address"].ToUlongFromBtAddress()).FirstOrDefault();
                if (bo != null)
                    return bo.IsConnected;
            }
            catch (Exception ex)
            {
                Tracer.Trace(ex.Message, TRACE_ZONE.ERROR);
            }
            return false;
        }

        /// <summary>
        /// remove backing objects of the given device from this store.
        /// The app will need to update device Info
        /// </summary>
        /// <param name="device">device that backing objects were created from</param>
        public async Task RemoveBackingObject(IDevice device)
        {
            // Each Bluetooth capability is removed on its own, and an exception for one is traced
            // without stopping the rest.
            List<ICapability> bluetoothCapabilities = device.GetBluetoothCapabilities();
            if (bluetoothCapabilities.Count > 0)
            {
                Tracer.Trace("Removing objects from " + device.FriendlyName);
                foreach (ICapability capa in bluetoothCapabilities)
                {
                    try
                    {
                        await RemoveBackingObject(capa.Properties["bt-device-mac-address"]);
                        Tracer.Trace("Device backing object removed=" + capa.Properties["bt-device-mac-address"]);
                    }
                    catch (Exception ex)
                    {
                        Tracer.Trace("Exception when removing backing objects [" + capa.Properties["bt-device-mac-address"] + "]" + ex.Message, TRACE_ZONE.ERROR);
                    }
                }
            }
        }

        /// <summary>
        /// Creation exceptions are not caught here and reach the caller.
        /// </summary>
        public async Task CreateBackingObjectFor(IDevice device)
        {
            List<ICapability> bluetoothCapabilities = device.GetBluetoothCapabilities();
            if (bluetoothCapabilities.Count > 0)
            {
                foreach (ICapability capa in bluetoothCapabilities)
                {
                    // Returns an existing object for the address or a newly created one; null
                    // after all attempts fail or after disposal.
                    IDeviceBackingObject bo = await CreateBackingObject(capa);
                    if (bo != null)
                    {
                        // Binds the object to this device, whether it was just created or already
                        // existed.
                        bo.KeepDeviceInformationUpToDate(device);
                    }
                }
            }
        }

        /// <summary>
        /// Only looks up; returns null when nothing matches and leaves creation to the caller.
        /// </summary>
        public async Task<IDeviceBackingObject> GetBackingObject(string macAddress)
        {
            using (await backingObjects.SyncRoot.LockAsync())
            {
                IDeviceBackingObject bo = backingObjects.Where(o => o.Uid == macAddress.ToUlongFromBtAddress()).FirstOrDefault();
                if (bo != null)
                {
                    Tracer.Trace("Found existing bo=" + macAddress);
                    return bo;
                }
            }
            Tracer.Trace("no bo found, creating a new one");
            return null;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeat calls no-ops. Objects are cleared before the list's lock
        /// and createLock are disposed.
        /// </summary>
        protected virtual void Dispose(bool dispose)
        {
            if (dispose)
            {
                if (!disposed)
                {
                    disposed = true;
                    ClearBackingObjects();
                    backingObjects.Dispose();
                    createLock.Dispose();
                }
            }
        }

        #endregion

        #region Protected/Internal

        /// <summary>
        /// Called after the list lock is released, so handlers can use the store's locked methods.
        /// </summary>
        protected void OnBackingObjectAdded(IDeviceBackingObject bo)
        {
            if (BackingObjectAdded != null) 
                BackingObjectAdded(this, new BackingObjectChangedEventArgs(bo));
        }

        /// <summary>
        /// Handlers get the removed object's Device, not the object. They run while
        /// RemoveBackingObject still holds the list lock, before the object is disposed.
        /// </summary>
        protected void OnBackingObjectRemoved(IDeviceBackingObject bo)
        {
            if (BackingObjectRemoved != null) 
                BackingObjectRemoved(this, new BackingObjectRemovedForDeviceEventArgs(bo.Device));
        }
        #endregion

        #region Private

        /// <summary>
        /// create new backing objects that will track the supplied capability
        /// If bo already existed, it will be reused
        /// </summary>
        /// <param name="capa">Capability that will be tracked by the backing object</param>
        /// <returns>The backing object tracking the capability</returns>
        async Task<IDeviceBackingObject> CreateBackingObject(ICapability capa)
        {
            Tracer.Trace(">>> capa");
            // The list lock is taken only inside GetBackingObject and around Add, never across the
            // creator call, so readers are not blocked during creation.
            using (await createLock.LockAsync())
            {
                IDeviceBackingObject bo = null;
                int attempts = MaxReTryAttempts;
                // Without a MAC property nothing is looked up or created, and null is returned.
                if (capa.Properties.ContainsKey("bt-device-mac-address"))
                {
                    bo = await GetBackingObject(capa.Properties["bt-device-mac-address"]);
                    // Dispose may have run during the await; stop before touching the cleared
                    // store.
                    if (disposed)
                        return null;
                    if (bo != null)
                    {
                        Tracer.Trace(MethodInfo.GetCurrentMethod().Name + ": Found existing bo");
                        return bo;
                    }
                    while (bo == null)
                    {
                        Tracer.Trace("Trying to create new bo=" + capa.Properties["bt-device-mac-address"]);
                        // A null result counts as a failed attempt and is retried below.
                        bo = await objectCreator.CreateBackingObject(capa);
                        Tracer.Trace("***bo created");
                        // Returning here leaves the new object outside the list, so
                        // ClearBackingObjects never disposes it.
                        if (disposed)
                        {
                            Tracer.Trace("created new bo is destroyed!!");
                            return null;
                        }
                        if (bo != null)
                        {
                            // Added under the list lock, and the event is raised once it is
                            // released.
                            using (await backingObjects.SyncRoot.LockAsync())
                            {
                                backingObjects.Add(bo);
                            }
                            OnBackingObjectAdded(bo);
                            Tracer.Trace("Created bo=" + capa.Properties["bt-device-mac-address"]);
                        }
                        else
                        {
                            // With three attempts, a third consecutive null drops the count to 0
                            // and breaks with bo still null.
                            attempts--;
                            if (attempts <= 0)
                            {
                                Tracer.Trace("Cannot create bo=" + capa.Properties["bt-device-mac-address"]);
                                break;
                            }
                            Tracer.Trace(MethodInfo.GetCurrentMethod().Name + ": Could not create bo, trying again later " + capa.Properties["bt-device-mac-address"]);
                            await delayer.Delay(ReTryDelay);
                        }
                    }
                }
                Tracer.Trace("<<< capa");
                return bo;
            }
        }

        /// <summary>
        /// Removes the first object whose Uid matches, raises the removal event, and then disposes
        /// it.
        /// </summary>
        async Task RemoveBackingObject(string macAddress)
        {
            using (await backingObjects.SyncRoot.LockAsync())
            {
                IDeviceBackingObject bo = backingObjects.Where(o => o.Uid == macAddress.ToUlongFromBtAddress()).FirstOrDefault();
                if (bo != null)
                {
                    Tracer.Trace("remove bo=" + bo.Uid.ToString("X"));
                    backingObjects.Remove(bo);
                    OnBackingObjectRemoved(bo);
                    bo.Dispose();
                }
            }
        }

        /// <summary>
        /// No events are raised and SyncRoot is not taken; each object is disposed before the list
        /// is emptied.
        /// </summary>
        void ClearBackingObjects()
        {
            foreach (var bo in backingObjects)
            {
                bo.Dispose();
            }
            backingObjects.Clear();
        }
        #endregion
        #endregion
    }
}
