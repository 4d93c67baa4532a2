/*
 * Converts a WsDevice whose probe and metadata responses are filled into a generic Device of type
 * WSLightSource, with one Capability per probe. Each capability's Properties and AnalyticsMetadata
 * get the same probe and metadata entries through the helpers. Properties also gets the endpoint
 * types, the IP address and fixed connection and discovery tags. Blank metadata fields are left
 * out, and the device name is stored only as hasher output.
 */
using System.Collections.Generic;

using Nokia.DeviceHub.Common;

using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;

using Nokia.DeviceHub.Discovery.Ws.Messages;

using System;

namespace Nokia.DeviceHub.Discovery.Ws.Implementation
{
    public class WsDeviceBuilder : IWsDeviceBuilder
    {
        private IHasher hasher;

        public WsDeviceBuilder(IHasher inHasher)
        {
            hasher = inHasher;
        }

        public IDevice BuildGenericDevice(WsDevice discoveredWsDevice)
        {
            Device device;
            // Any exception while building is swallowed and becomes a null result. Examples are a
            // null metadata response, probe response or endpoint, or a key added twice to a
            // dictionary. The discoverer does not report a device when it gets null.
            try
            {
                device = new Device
                {
                    FriendlyName = discoveredWsDevice.DeviceMetadataResponse.Name,
                    Nickname = discoveredWsDevice.DeviceMetadataResponse.Name,
                    Status = AvailabilityStatusType.Present,
                    Type = DeviceType.WSLightSource,
                };
                // Empties whatever capabilities the new Device starts with, so the list holds only
                // the ones built from the probes.
                device.Capabilities.Clear();

                foreach (var probe in discoveredWsDevice.DeviceProbeResponse.Probes)
                {
                    var capability = new Capability
                    {
                        EndPointReference = probe.EndpointReferenceAddress,
                        Status = AvailabilityStatusType.Present,
                    };
                    capability.Properties.Add("ws-endpoint-types", probe.EndpointTypes);
                    // All capabilities share the device's single IP address; only the endpoint
                    // reference and the probe fields differ per probe.
                    capability.Properties.Add("ip-address", discoveredWsDevice.DeviceIPEndPoint.Address.ToString());

                    capability.Properties.Add("connection-type", "wifi");
                    capability.Properties.Add("discovery-mechanism", "ws");
                    AddProbeDataToDictionary(probe, capability.Properties);
                    AddMetadataToDictionary(discoveredWsDevice.DeviceMetadataResponse, capability.Properties);
                    AddProbeDataToDictionary(probe, capability.AnalyticsMetadata);
                    AddMetadataToDictionary(discoveredWsDevice.DeviceMetadataResponse, capability.AnalyticsMetadata);
                    device.Capabilities.Add(capability);
                }

                return device;
            }
            catch
            {
            }

            return null;
        }

        private void AddProbeDataToDictionary(WsResponseProbe probe, IDictionary<string, string> dictionary)
        {
            AddNonEmptyValue("ws-metadata-version", probe.MetadataVersion, dictionary);
            AddNonEmptyValue("ws-types", probe.EndpointTypes, dictionary);
        }

        private void AddMetadataToDictionary(WsMetadataResponse metadata, IDictionary<string, string> dictionary)
        {
            AddNonEmptyValue("ws-device-category", metadata.DeviceGategory, dictionary);
            AddNonEmptyValue("ws-manufacturer", metadata.Manufacturer, dictionary);
            AddNonEmptyValue("ws-manufacturer-url", metadata.ManufacturerUrl, dictionary);
            AddNonEmptyValue("ws-model-name", metadata.ModelName, dictionary);
            AddNonEmptyValue("ws-model-number", metadata.ModelNumber, dictionary);
            AddNonEmptyValue("ws-model-url", metadata.ModelUrl, dictionary);
            AddNonEmptyValue("ws-presentation-url", metadata.PresentationUrl, dictionary);
            AddHashedProperty("ws-device-name-hashed", hasher.ComputeHash(metadata.RawName), dictionary);
        }

        /// <summary>
        /// Null, empty or whitespace values are skipped rather than stored, so a missing key means
        /// the field was absent or blank.
        /// </summary>
        private void AddNonEmptyValue(string key, string value, IDictionary<string,string> dictionary)
        {
            if (!String.IsNullOrWhiteSpace(value))
            {
                dictionary.Add(key, value);
            }
        }

        /// <summary>
        /// Stores the hasher's output under the key and, unlike AddNonEmptyValue, does not skip
        /// blank values.
        /// </summary>
        private void AddHashedProperty(string key, string value, IDictionary<string, string> dictionary)
        {
            dictionary.Add(key, hasher.ComputeHash(value));
        }
    }
}
