namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Nokia.DeviceHub.Models;

    /// <summary>
    /// Matches a capability called a <b>device capability</b> with another capability called a <b>definition</b>. The
    /// <b>device capability</b> has more precise fields defined compared to <b>definition</b> which provides general
    /// fields to match against <br/>
    /// The matching can be done between <b>A1</b> and <b>B</b> or <b>A2</b> and <b>B</b>.
    /// <b>A1</b> and <b>A2</b> are different capabilities with similar definition <b>(B)</b>.
    /// <b>B</b> is a capability that is defined in a xml configuration file for instance
    /// 
    ///              /            Definition(B)
    ///             /             ^
    ///              \            |
    ///               \           |
    ///                \          |
    ///                  Device       ->   Matcher
    ///                   ^    |
    ///                   |    |
    ///                   |    |
    ///                   |    v
    ///               Device(A1)   Device(A2)
    /// </summary>
    public class CapabilityMatcher : ICapabilityMatcher
    {
        /// <summary>
        /// Defined-property key whose value must be a substring of the device's "upnp-model-name"
        /// rather than equal to it.
        /// </summary>
        public const string DeviceModelNameContains = "upnp-model-name-contains";
        /// <summary>
        /// Defined-property key whose value must be a substring of the device's "upnp-manufacturer"
        /// rather than equal to it.
        /// </summary>
        public const string DeviceManufacturerContains = "upnp-manufacturer-contains";

        /// <summary>
        /// Check if a <see cref="ICapability">capability</see> is same as another Capability on different aspects
        /// </summary>
        /// <param name="deviceCapability">The device capability. It is more related to the characteristics of a device i.e. services, properties etc</param>
        /// <param name="definedCapability">The defined capability. It is more general in nature</param>
        /// <returns>true if matches else false</returns>
        public bool Matches(ICapability deviceCapability, ICapability definedCapability)
        {
            return CapabilityMatcher.Match(deviceCapability, definedCapability);
        }

        /// <summary>
        /// Check if a capability matches another capability. The service and properties are matched
        /// </summary>
        /// <param name="deviceCapability">The device capability. It is more related to the characteristics of a device i.e. services, properties etc</param>
        /// <param name="definedCapability">The defined capability. It is more general in nature</param>
        /// <returns>true if both services and properties match</returns>
        private static bool Match(ICapability deviceCapability, ICapability definedCapability)
        {
            // Both checks always run; the result needs both to pass, so an empty definition side
            // matches any device.
            bool servicesMatch = ServiceDetailsMatch(definedCapability.Services, deviceCapability.Services);
            bool propertiesMatch = DeviceDetailsMatch(definedCapability.Properties, deviceCapability.Properties);

            return servicesMatch && propertiesMatch;
        }

        /// <summary>
        /// Check if the services in the <paramref name="deviceServices"/> match to the services in the <paramref name="definedServices"/>.<br/>
        /// Defined services = {"a", "b", "c"} and device services {"a", "b", "c", "d"} => match = true;<br/>
        /// Defined services = {"a", "b", "c"} and device services {"a", "c", "d"} => match = false;<br/>
        /// Defined services = {"a", "b", "c"} and device services {"a", "b"} => match = false;<br/>
        /// Defined services = {"a", "b", "c"} and device services {"a", "b", "c"} => match = true;<br/>
        /// </summary>
        /// <param name="definedServices">The defined services of the capability as defined in some configuration file or sent by the backend</param>
        /// <param name="deviceServices">The service names that are matched agains</param>
        private static bool ServiceDetailsMatch(List<string> definedServices, List<string> deviceServices)
        {
            // A definition with no services places no service constraint, so it matches even a
            // device with none.
            if (definedServices == null || definedServices.Count == 0) return true;
            // Reached only when at least one service is required, so a device without services
            // cannot satisfy it.
            if (deviceServices == null || deviceServices.Count == 0) return false;

            foreach (var service in definedServices)
            {
                // Comparison is exact and case-sensitive; duplicates in either list do not change
                // the outcome.
                if (!deviceServices.Any(s => s == service)) return false;
            }

            return true;
        }

        /// <summary>
        /// True only when the device has the property, its value is not blank, and it contains the
        /// defined value, e.g. "Speaker X200" contains "X200". Substring matching is
        /// case-sensitive.
        /// </summary>
        private static bool ContainsPropertyAndValueMatchesToPropertyIn(IDictionary<string, string> dictionary, string property, IDictionary<string, string> comparedTo, string key)
        {
            // A missing or whitespace-only device value fails even if the defined substring is
            // empty.
            if (dictionary.ContainsKey(property) && !String.IsNullOrWhiteSpace(dictionary[property]) && dictionary[property].Contains(comparedTo[key]))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check if the properties in the <paramref name="deviceProperties"/> match to properties in the <paramref name="definedProperties"/>.<br/>
        /// Defined properties = <c>{"a":"A", "b":"B", "c":"C"}</c> and device properties <c>{"a":"A", "b":"B", "c":"C", "d":"D"}</c> => match = true; <br/>
        /// Defined properties = <c>{"a":"A", "b":"B", "c":"C"}</c> and device properties <c>{"a":"a", "b":"B", "c":"C", "d":"D"}</c> => match = false; <br/>
        /// Defined properties = <c>{"a":"A", "b":"B", "c":"C"}</c> and device properties <c>{"a":"A", "b":"B", "c":"C"}</c> => match = true; <br/>
        /// Defined properties = <c>{"a":"A", "b":"B", "c":"C"}</c> and device properties <c>{"a":"A", "b":"B"}</c> => match = false; <br/>
        /// </summary>
        /// <param name="definedProperties">The defined properties of the capability as defined in some configuration file or sent by the backend</param>
        /// <param name="deviceProperties">The device properties that are matched agains</param>
        private static bool DeviceDetailsMatch(IDictionary<string, string> definedProperties, IDictionary<string, string> deviceProperties)
        {
            // No defined properties means no constraint, mirroring the service rule.
            if (definedProperties == null || definedProperties.Keys.Count == 0) return true;
            if (deviceProperties == null || deviceProperties.Keys.Count == 0) return false;

            ICollection<string> definedPropertiesKeys = definedProperties.Keys;

            bool allPropertiesMatch = true;

            // Every defined key is checked; the loop does not stop at the first mismatch, but any
            // failure makes the result false.
            foreach (var propertyKey in definedPropertiesKeys)
            {
                switch (propertyKey)
                {
                    case DeviceModelNameContains:
                        if (!ContainsPropertyAndValueMatchesToPropertyIn(deviceProperties,
                                                                         "upnp-model-name",
                                                                         definedProperties, propertyKey))
                        {
                            allPropertiesMatch = false;
                        }
                        break;
                    case DeviceManufacturerContains:
                        if (!ContainsPropertyAndValueMatchesToPropertyIn(deviceProperties,
                                                                         "upnp-manufacturer",
                                                                         definedProperties, propertyKey))
                        {
                            allPropertiesMatch = false;
                        }
                        break;
                    default:
                        // Any other key needs an exact, case-sensitive value match, e.g. "a":"A"
                        // against "a":"a" fails.
                        if (!deviceProperties.ContainsKey(propertyKey) ||
                            deviceProperties[propertyKey] != definedProperties[propertyKey])
                        {
                            allPropertiesMatch = false;
                        }
                        break;
                }
            }

            return allPropertiesMatch;
        }
    }
}
