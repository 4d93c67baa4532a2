/*
 * Constant keys and numeric codes for Bluetooth Low Energy capabilities: property-dictionary keys
 * for signal strength, colour, characteristics and GATT service entries, plus advertising-data
 * type codes, 16-bit service identifiers and two fixed GUIDs.
 */
using System;

namespace Nokia.DeviceHub.Models.DeviceProperties
{
    public class BLEProperties
    {
        public static Guid FitBitGuid
        {
            // Builds a new Guid from the same literal on every read; Guid compares by value, so ==
            // against it still works.
            get { return new Guid("{adabfb00-6e7d-4601-bda2-bffaa68956ba}"); }
        }

        public static Guid HipKeyGuid
        {
            get { return new Guid("{bdd9bd80-13dd-11e2-af3f-0002a5d5c51b}"); }
        }

        public const string BLE_DEVICE_SIGNAL_STRENGTH = "ble-signal-strength";
        public const string BLE_DEVICE_COLOR = "ble-device-color";

        // Format: "ID1,val1,ID2,val2"
        // Example: "1,Device Name,2,Company Name,4,4000000"
        public const string BLE_DEVICE_CHARACTERISTICS = "ble-device-characteristics";

        // Format: "ble-gatt-svc:index value"
        // Example: "ble-gatt-svc:0 00001234-0000-1000-8000-00805f9b34fb"
        public const string BLE_GATT_SERVICE_PREFIX = "ble-gatt-svc";
        /// <summary>
        /// A concatenation of constants is itself a constant, here "ble-gatt-svc:", ready for
        /// prefix tests on keys.
        /// </summary>
        public const string BLE_GATT_SERVICE_PREFIX_WITH_DELIMITER = BLE_GATT_SERVICE_PREFIX + ":";

        /// <summary>
        /// readonly fixes only the array reference; any code can still overwrite its elements,
        /// which changes them for every reader.
        /// </summary>
        public static readonly uint[] PRECIOUS_COLORS = { 0xffff002a, 0xffcccccc, 0xff333333, 0xff0067c2, 0xff1790e6, 0xffebdc18 };

        public const byte LE_FLAG = 0x06;
        public const byte MF_NOKIA = 0x01;

        public const byte AD_FLAG = 0x01;
        public const byte AD_PARTIAL_UUID_16 = 0x02;
        public const byte AD_COMPLETE_UUID_16 = 0x03;
        public const byte AD_PARTIAL_UUID_32 = 0x04;
        public const byte AD_COMPLETE_UUID_32 = 0x05;
        public const byte AD_PARTIAL_UUID_128 = 0x06;
        public const byte AD_COMPLETE_UUID_128 = 0x07;
        public const byte AD_PARTIAL_NAME = 0x08;
        public const byte AD_COMPLETE_NAME = 0x09;
        public const byte AD_MANUFACTURER_DATA = 0xFF;

        public const byte PRECIOUS_TYPE_MIN = 0x03;
        public const byte PRECIOUS_TYPE_MAX = 0x09;

        /// <summary>
        /// Service identifiers take 16 bits, hence ushort rather than byte.
        /// </summary>
        public const ushort SVC_IMMEDIATE_ALERT = 0x1802;
        public const ushort SVC_LINK_LOSS = 0x1803;
        public const ushort SVC_TX_POWER = 0x1804;
        public const ushort SVC_HEART_RATE = 0x180D;
    }
}
