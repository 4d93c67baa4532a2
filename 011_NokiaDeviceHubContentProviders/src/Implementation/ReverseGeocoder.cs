/*
 * Fills in a place name on each device's last-seen info by reverse-geocoding its coordinate, one
 * device at a time. A busy flag makes overlapping calls return at once instead of queuing. A
 * one-shot timer, armed for each query, cancels on the dispatcher a query that is still running
 * after TIMEOUT milliseconds. On success the last-seen tuple is rebuilt with the same time and
 * coordinate, and the device raises its change notification.
 */
using Microsoft.Phone.Maps.Services;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    public class ReverseGeocoder : IReverseGeocoder
    {
        /// <summary>
        /// Milliseconds, used as the timer's due time, so each query gets 2 seconds.
        /// </summary>
        private const int TIMEOUT = 2000;
        
        private List<IDevice> queryList = new List<IDevice>();
        private ReverseGeocodeQuery query;
        private Timer timer;
        private ISmartDispatcher dispatcher;
        private bool geocoderBusy;

        public ReverseGeocoder(ISmartDispatcher inDispatcher)
        {
            dispatcher = inDispatcher;
            geocoderBusy = false;
        }

        public async Task ReverseGeocodeAsync(List<IDevice> devList)
        {
            // A call made while a pass is running is dropped, not merged, so its devices get no
            // place name from it.
            if (geocoderBusy)
                return;

            geocoderBusy = true;
            foreach (var dev in devList)
            {
                query = new ReverseGeocodeQuery();
                query.GeoCoordinate = dev.LastSeenInfo.Item2;
                // The previous device's timer is disposed before a new one is armed. Each device
                // therefore gets its own 2-second window.
                DisposeTimer();
                // A period of Timeout.Infinite makes the timer fire once only.
                timer = new Timer(TimerTimeout, null, TIMEOUT, Timeout.Infinite);

                IList<MapLocation> response;
                try
                {
                    response = await query.ExecuteAsync();
                }
                catch (System.Exception e)
                {
                    Tracer.Trace(e.ToString());
                    response = new List<MapLocation>();
                }

                if (response.Count > 0)
                {
                    lock (dev)
                    {
                        // The tuple cannot be changed in place, so a new one is built. Item1 and
                        // Item2 are kept and only the place string is replaced.
                        dev.LastSeenInfo = new Tuple<DateTime, System.Device.Location.GeoCoordinate, string>(
                            dev.LastSeenInfo.Item1,
                            dev.LastSeenInfo.Item2,
                            ResolvePlace(response.FirstOrDefault().Information.Address));
                    }

                    // The change notification is raised after the lock on the device is released.
                    dev.TriggerSelfChanged();
                }
            }
            geocoderBusy = false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeTimer();
                DisposeQuery();
            }
        }

        private void DisposeQuery()
        {
            if (query != null)
            {
                query.Dispose();
                query = null;
            }
        }

        private void DisposeTimer()
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// Cancels a query that is still running when the timeout fires. The cancel is done on the
        /// dispatcher thread, where the geocoder may have been disposed meanwhile.
        /// </summary>
        private void TimerTimeout(object state)
        {
            // The timer fires only once, so it disposes itself. The cancel is queued so that it
            // reads the query field on the dispatcher.
            DisposeTimer();
            dispatcher.BeginInvoke(() =>
            {
                if (query != null && query.IsBusy)
                {
                    query.CancelAsync();
                }
            });
        }

        /// <summary>
        /// District is preferred, then City, and otherwise an empty string is returned. For
        /// example, an empty District and a City of "Springfield" gives "Springfield".
        /// </summary>
        private string ResolvePlace(MapAddress address)
        {
            string rawAddress = string.Empty;

            if (!string.IsNullOrEmpty(address.District))
            {
                rawAddress = address.District;
            }
            else if (!string.IsNullOrEmpty(address.City))
            {
                rawAddress = address.City;
            }

            return rawAddress;
        }
    }
}
