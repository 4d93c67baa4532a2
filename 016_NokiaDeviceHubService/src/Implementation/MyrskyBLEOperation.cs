/*
 * Queues BLE write requests from the Bluetooth service and runs them one at a time from a timer.
 * Each BLEOperationEvent is traced first. If the app is in Background, the object is disposed.
 * Otherwise the request is queued in m_eventQ as an (address, characteristic index, value) tuple,
 * unless an identical tuple is already waiting. The timer fires first after 3 seconds and then
 * every second. Each tick takes the oldest tuple under m_lock, opens the device by address and
 * finds the Myrsky GATT service and the characteristic picked by the index. It then writes the
 * value as one byte. Failures are only traced.
 */
namespace Nokia.DeviceHub.Service.Implementation
{
    using Nokia.DeviceHub.Common;
    using Nokia.DeviceHub.Models;
    using Nokia_DeviceHub_AppRpcServer;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Windows.Devices.Bluetooth;
    using Windows.Storage.Streams;

    public class MyrskyBLEOperation : IBLEOperation, IDisposable
    {
        /// <summary>
        /// GATT service that holds the three characteristics below; a new Guid is built on every
        /// read.
        /// </summary>
        private Guid MyrskyService
        {
            get
            {
                return new Guid("{99003301-0000-1000-8000-0002ee000001}");
            }
        }

        /// <summary>
        /// Characteristic for a Light Intensity data
        /// </summary>
        private Guid MyrskyLightIntensity
        {
            get
            {
                return new Guid("{99003303-0000-1000-8000-0002ee000001}");
            }
        }

        /// <summary>
        /// Characteristic for a Battery state data
        /// </summary>
        private Guid MyrskyBatteryLow
        {
            get
            {
                return new Guid("{99003304-0000-1000-8000-0002ee000001}");
            }
        }

        /// <summary>
        /// Characteristic for a Double Blink data
        /// </summary>
        private Guid MyrskyDoubleBlink
        {
            get
            {
                return new Guid("{99003305-0000-1000-8000-0002ee000001}");
            }
        }

        private IDeviceHubBluetoothService m_service;
        /// <summary>
        /// Pending writes as (address, characteristic index, value); guarded by m_lock and consumed
        /// oldest first.
        /// </summary>
        private List<Tuple<string, int, int>> m_eventQ = new List<Tuple<string, int, int>>();
        private object m_lock = new object();
        private IAppState m_appState;
        /// <summary>
        /// Overwritten on each tick with the device last opened; set to null by Dispose.
        /// </summary>
        private BluetoothLEDevice m_device;
        private Timer m_timer;

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool dispose)
        {
            if (dispose)
            {
                Tracer.Trace("");

                if (m_device != null)
                {
                    m_device = null;
                }

                try
                {
                    // Detaching first stops new requests from being queued before the timer is
                    // disposed and the queue emptied; any exception is traced.
                    m_service.BLEOperationEvent -= BLEOperationEvent;
                    m_timer.Dispose();
                    m_eventQ.Clear();
                }
                catch (Exception ex)
                {
                    Tracer.Trace("Dispose MyrskyBLEOperation failed=" + ex.Message);
                }
            }
        }

        #endregion IDisposable

        public MyrskyBLEOperation(IDeviceHubBluetoothService service, IAppState appState)
        {
            Tracer.Trace("");

            m_service = service;
            m_appState = appState;
            // Subscribes before the timer exists, so early events simply wait in the queue for the
            // first tick.
            m_service.BLEOperationEvent += BLEOperationEvent;

            m_timer = new Timer((st) =>
            {
                // The unlocked count check skips taking the lock on idle ticks; the count is
                // checked again under the lock before dequeuing.
                if (m_eventQ.Count > 0)
                {
                    Tuple<string, int, int> tuple;
                    lock (m_lock)
                    {
                        if (m_eventQ.Count == 0)
                        {
                            return;
                        }

                        // Oldest request first. Once removed, an identical request is accepted
                        // into the queue again.
                        tuple = m_eventQ.First();
                        m_eventQ.RemoveAt(0);
                    }

                    string macAddress = tuple.Item1;
                    int characteristicIndex = tuple.Item2;
                    int value = tuple.Item3;

                    // Wait blocks this timer callback until the write ends. System.Threading.Timer
                    // can still start the next tick on another thread pool thread in the meantime.
                    Task.Run(async () =>
                    {
                        try
                        {
                            // ToUlongFromBtAddress turns the address string into the numeric form
                            // that FromBluetoothAddressAsync takes.
                            m_device = await BluetoothLEDevice.FromBluetoothAddressAsync(macAddress.ToUlongFromBtAddress());
                            // Only devices that are already connected are written to; any other
                            // request is dropped without retry.
                            if (m_device.ConnectionStatus == BluetoothConnectionStatus.Connected)
                            {
                                var myrskyService = m_device.GetGattService(MyrskyService);
                                if (myrskyService != null)
                                {
                                    Guid charid;
                                    // Index mapping: 0 is light intensity, 1 battery low and 2
                                    // double blink. Any other index is traced and the request
                                    // dropped.
                                    switch (characteristicIndex)
                                    {
                                        case 0:
                                            charid = MyrskyLightIntensity;
                                            break;

                                        case 1:
                                            charid = MyrskyBatteryLow;
                                            break;

                                        case 2:
                                            charid = MyrskyDoubleBlink;
                                            break;

                                        default:
                                            Tracer.Trace("wrong charid=" + characteristicIndex);
                                            return;
                                    }

                                    var characteristics = myrskyService.GetCharacteristics(charid);
                                    if (characteristics != null && characteristics.Count > 0)
                                    {
                                        var myrskyCharacteristic = characteristics.First();
                                        // Requires an encrypted link for this write.
                                        myrskyCharacteristic.ProtectionLevel = Windows.Devices.Bluetooth.GenericAttributeProfile.GattProtectionLevel.EncryptionRequired;
                                        var dataWriter = new DataWriter();
                                        // Only the low 8 bits of value are sent; for example, 300
                                        // becomes 44.
                                        dataWriter.WriteByte((byte)value);

                                        // Uses write without response; a status other than Success
                                        // is traced and not retried.
                                        var status = await myrskyCharacteristic.WriteValueAsync(dataWriter.DetachBuffer(), Windows.Devices.Bluetooth.GenericAttributeProfile.GattWriteOption.WriteWithoutResponse);

                                        if (status != Windows.Devices.Bluetooth.GenericAttributeProfile.GattCommunicationStatus.Success)
                                        {
                                            Tracer.Trace("WriteByteAsync: failed to write a byte");
                                        }
                                        else
                                        {
                                            Tracer.Trace("WriteByteAsync succeeded");
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Tracer.Trace("ble exception=" + ex.Message);
                        }
                    }).Wait();
                }
            }, null, 3000, 1000); // 3 sec first, 1 sec next
        }

        private void BLEOperationEvent(object sender, BLEOperationEventArgs e)
        {
            Tracer.Trace("ble operation: address= " + e.Address + " mode=" + e.Mode + " characteristic=" + e.Characteristic + " value=" + e.Value);

            // A request that arrives while the app is in Background disposes this object: the
            // handler is detached, the timer stopped and all pending requests cleared.
            if (m_appState.ApplicationState == AppState.Background)
            {
                Tracer.Trace("*** RPC in background...");
                Dispose();
                return;
            }

            lock (m_lock)
            {
                // The duplicate check compares all three fields, so two identical requests before
                // a tick produce a single write.
                foreach (var tuple in m_eventQ)
                {
                    if (tuple.Item1 == e.Address && tuple.Item2 == e.Characteristic && tuple.Item3 == e.Value)
                    {
                        // skip event already in queue
                        return;
                    }
                }

                m_eventQ.Add(new Tuple<string, int, int>(e.Address, e.Characteristic, e.Value));
            }

            // The count is read outside the lock and used only for tracing.
            Tracer.Trace("number of events=" + m_eventQ.Count);
        }
    }
}
