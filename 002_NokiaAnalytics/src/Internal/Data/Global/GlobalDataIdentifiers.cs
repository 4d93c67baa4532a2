namespace Nokia.Analytics.Internal.Data.Global
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The part of GlobalDataIdentifiers that only this version of the library uses; the class
    /// itself is built from 022's GlobalDataIdentifiers.cs (see the csproj).
    /// </summary>
    internal partial class GlobalDataIdentifiers
    {
        public partial class User
        {
            private string lastKnownValue;

            /// <summary>
            /// The device identifier as last stored with the global settings; null before the
            /// first check.
            /// </summary>
            [DataMember]
            public string LastKnownValue
            {
                get
                {
                    lock (this.ControllerLock)
                    {
                        return this.lastKnownValue;
                    }
                }
                set
                {
                    lock (this.ControllerLock)
                    {
                        this.lastKnownValue = value;
                    }
                }
            }

            /// <summary>
            /// Compares the device identifier with the one last stored. On a change the stored one
            /// takes the new value (the caller saves the global settings) and true is returned with
            /// both values.
            /// </summary>
            public bool CheckForDeviceIdChange(out string oldId, out string newId)
            {
                lock (this.ControllerLock)
                {
                    oldId = this.lastKnownValue ?? string.Empty;
                    newId = this.Value ?? string.Empty;

                    bool hasChanged = !string.Equals(oldId, newId, StringComparison.Ordinal);
                    if (hasChanged)
                    {
                        this.lastKnownValue = newId;
                    }

                    return hasChanged;
                }
            }
        }
    }
}
