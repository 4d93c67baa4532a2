/*
 * Extracts a coordinate and a timestamp from one combined last-found-at string, or strips the
 * coordinate out of it.
 */
using System;
using System.Device.Location;

namespace Nokia.DeviceHub.Service
{
    public interface ILastFoundAtPropParser
    {
        GeoCoordinate GetGeocoordinate(string lastFoundAtString);

        DateTime GetLastTime(string lastFoundAtString);

        string RemoveGeoCoordinateFrom(string lastFoundAtString);
    }
}
