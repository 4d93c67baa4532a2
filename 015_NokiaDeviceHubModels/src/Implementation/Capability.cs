/*
 * Models one device capability as string property and analytics dictionaries, a service list and
 * an observable availability status, with value equality over identity, properties and services.
 * Its type is derived on demand: GetCapabilityType reads connection-type and, for wifi,
 * discovery-mechanism from Properties and maps them to a CapabilityType, falling back to Unknown.
 * Status changes are announced through the PropertyChanged event inherited from DHObject.
 */
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models.DeviceProperties;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;

namespace Nokia.DeviceHub.Models.Implementation
{
    // Represents a DeviceCapability supplied by a device
    public class Capability : DHObject, ICapability
    {
        /// <summary>
        /// Starts with empty collections so Equals, GetHashCode and lookups can enumerate them; the
        /// public setters can still replace them with null.
        /// </summary>
        public Capability()
        {
            type = CapabilityType.NotSet;
            Properties = new Dictionary<string, string>();
            Services = new List<string>();
            AnalyticsMetadata = new Dictionary<string, string>();
            status = AvailabilityStatusType.NotAvailable;
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public string EndPointReference { get; set; }

        private AvailabilityStatusType status = AvailabilityStatusType.NotAvailable;
        public AvailabilityStatusType Status 
        {
            get 
            {
                return status;
            }
            set 
            {
                // Assigning the current value raises nothing; only a real change calls
                // NotifyPropertyChanged.
                if (value != status)
                {
                    status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        private CapabilityType type;

        public IDictionary<string, string> Properties { get; set; }

        public List<string> Services { get; set; }

        public Dictionary<string, string> AnalyticsMetadata { get; set; }

        public bool HasSameValueForProperty(string propertyKey, ICapability other)
        {
            // A missing key counts as an empty string, so a capability lacking the key matches one
            // whose value is "", and two capabilities both lacking it match.
            if (PropertyValue(Properties, propertyKey) == PropertyValue(other.Properties, propertyKey))
            {
                return true;
            }
            return false;
        }

        public CapabilityType GetCapabilityType()
        {
            // Recomputes from the current Properties on every call rather than reusing the stored
            // field, so later edits to Properties are reflected.
            return this.type = FindType();
        }

        /// <summary>
        /// Properties are combined independently of dictionary enumeration order and services
        /// contribute only their count; EndPointReference is left out.
        /// </summary>
        public override int GetHashCode()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(Id);
            builder.Append(Name);

            int propertiesHash = 0;
            foreach (var propertyKey in Properties.Keys)
            {
                // XOR of each key=value pair's hash gives the same result in any enumeration
                // order; pairs a=1 and b=2 give h("a=1") ^ h("b=2") either way.
                propertiesHash ^= (propertyKey + "=" + Properties[propertyKey]).GetHashCode();
            }

            builder.Append(Services.Count);

            // Every input here is also checked by Equals, so two capabilities that Equals calls
            // equal produce the same hash.
            return builder.ToString().GetHashCode() ^ propertiesHash;
        }

        public override bool Equals(Object obj)
        {
            ICapability otherCapability = obj as ICapability;
            if (otherCapability == null)
            {
                return false;
            }

            if (Name != otherCapability.Name)
                return false;
            if (Id != otherCapability.Id)
                return false;
            // Cheap count and scalar checks run first, so the per-key loop runs only when sizes
            // agree.
            if (this.Properties.Keys.Count != otherCapability.Properties.Keys.Count)
                return false;
            if (this.Services.Count != otherCapability.Services.Count)
                return false;
            if (this.EndPointReference != otherCapability.EndPointReference)
                return false;

            // Check that all properties' keys and values match
            foreach (var propertyKey in otherCapability.Properties.Keys)
            {
                // With key counts equal and keys unique, finding every key of the other with the
                // same value means both hold exactly the same pairs.
                if (!Properties.ContainsKey(propertyKey) || Properties[propertyKey] != otherCapability.Properties[propertyKey])
                {
                    return false;
                }
            }

            // Check that all services match
            foreach (var service in otherCapability.Services)
            {
                // Service order is ignored; each of the other's services only needs to appear
                // somewhere in this list.
                if (!Services.Contains(service))
                {
                    return false;
                }
            }

            return true;
        }

        // If the dictionary doesn't contain the property, returns string.Empty
        private String PropertyValue(IDictionary<string, string> dictionary, string propertyKey)
        {
            if (dictionary.ContainsKey(propertyKey))
            {
                return dictionary[propertyKey];
            }
            return String.Empty;
        }

        // Map capabilities to relevant types.
        private CapabilityType FindType()
        {
            try
            {
                // The indexer throws when connection-type is absent; the catch below turns that
                // into Unknown.
                string connectionType = Properties[GenericProperties.CONNECTION_TYPE_KEY];

                switch (connectionType)
                {
                    case GenericProperties.CONNECTION_TYPE_WIFI:
                        return GetWiFiType();

                    case GenericProperties.CONNECTION_TYPE_NFC:
                        return CapabilityType.NFC;

                    case GenericProperties.CONNECTION_TYPE_BLUETOOTH:
                        return CapabilityType.Bluetooth;

                    case GenericProperties.CONNECTION_TYPE_BLE:
                        return CapabilityType.BLE;
                }
            }
            catch (Exception ex)
            {
                // Also catches a missing discovery-mechanism key thrown from GetWiFiType, so
                // neither lookup failure escapes FindType.
                Tracer.Trace("Unknown capability found " + ex.Message);
            }

            // Also reached when connection-type holds a value no case matches.
            return CapabilityType.Unknown;
        }

        private Models.CapabilityType GetWiFiType()
        {
            string discoveryType = Properties[GenericProperties.DISCOVERY_MECHANISM_KEY];

            switch (discoveryType)
            {
                case GenericProperties.DISCOVERY_MECHANISM_SSDP:
                    return Models.CapabilityType.UPnP;

                case GenericProperties.DISCOVERY_MECHANISM_WS:
                    return Models.CapabilityType.Ws;
            }
            return Models.CapabilityType.Unknown;
        }
    }
}
