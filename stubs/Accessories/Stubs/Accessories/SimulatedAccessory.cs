// Stand-in for one accessory (Bluetooth classic or LE device) as the phone's radio, registry and GATT see it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Stubs.Accessories
{
    public class SimulatedAccessory
    {
        public string Address { get; set; }
        public string Name { get; set; }
        public int ClassOfDevice { get; set; }
        public bool LowEnergy { get; set; }
        public bool Paired { get; set; }
        public bool Connected { get; set; }
        public bool InRange { get; set; } = true;
        /// <summary>PIN the accessory asks for when paired; null or empty: pairs without a PIN.</summary>
        public string PinCode { get; set; }
        public int SignalStrength { get; set; } = -60;
        /// <summary>The accessory's values in the phone's accessory registry (key: DevicePropertyType name etc.).</summary>
        public Dictionary<string, string> Registry { get; set; } = new Dictionary<string, string>();
        /// <summary>GATT services: service uuid -> characteristic uuid -> value as hex bytes.</summary>
        public Dictionary<string, Dictionary<string, string>> Gatt { get; set; } = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>The address without separators, as a number (as Windows.Devices.Bluetooth gives it).</summary>
        public ulong AddressValue
        {
            get { return ulong.Parse(Canonical(Address), NumberStyles.HexNumber); }
        }

        public static string Canonical(string address)
        {
            return (address ?? string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace(":", string.Empty).Replace("-", string.Empty).ToUpperInvariant();
        }

        public bool HasService(Guid service)
        {
            return FindService(service) != null;
        }

        public IEnumerable<Guid> ServiceIds
        {
            get { foreach (var k in Gatt.Keys) yield return Guid.Parse(k); }
        }

        public IEnumerable<Guid> CharacteristicIds(Guid service)
        {
            var s = FindService(service);
            if (s != null) foreach (var k in s.Keys) yield return Guid.Parse(k);
        }

        public byte[] ReadCharacteristic(Guid service, Guid characteristic)
        {
            var s = FindService(service);
            if (s == null) return null;
            foreach (var pair in s)
            {
                if (Guid.Parse(pair.Key) == characteristic) return Convert.FromHexString(pair.Value ?? string.Empty);
            }
            return null;
        }

        public bool WriteCharacteristic(Guid service, Guid characteristic, byte[] value)
        {
            var s = FindService(service);
            if (s == null) return false;
            foreach (var key in new List<string>(s.Keys))
            {
                if (Guid.Parse(key) == characteristic)
                {
                    s[key] = Convert.ToHexString(value ?? new byte[0]);
                    AccessoryWorld.Record("gatt-write " + Address + " " + characteristic + " " + s[key]);
                    return true;
                }
            }
            return false;
        }

        private Dictionary<string, string> FindService(Guid service)
        {
            foreach (var pair in Gatt)
            {
                if (Guid.Parse(pair.Key) == service) return pair.Value;
            }
            return null;
        }
    }
}
