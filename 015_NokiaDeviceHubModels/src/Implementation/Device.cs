/*
 * Models one discovered device as a list of capabilities plus names, type, status and last-seen
 * data, raising change notifications through the inherited SetProperty and NotifyPropertyChanged.
 * Overall status is derived from the capabilities by UpdateStatus, which picks the highest-ranked
 * AvailabilityStatusType. CanCombine decides whether two records describe the same device by
 * friendly name and mac-address, and Combine then merges the other record's type, names and unseen
 * capabilities into this one. Equals compares names and capability sets while GetHashCode uses
 * FriendlyName alone, so equal devices hash alike. The string setters parse text with
 * DATETIME_FORMAT and invariant culture.
 */
using Nokia.DeviceHub.Common;
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace Nokia.DeviceHub.Models.Implementation
{
    public class Device : DHObject, IDevice
    {
        private string nickname;
        private string friendlyName;
        private string guid;
        private AvailabilityStatusType status;
        private DeviceType type;
        /// <summary>
        /// Time, location and place text of the last sighting; the location is null when
        /// coordinates were missing or unparsable.
        /// </summary>
        private Tuple<DateTime, GeoCoordinate, string> lastSeenInfo;
        private DeviceUpdateType updateType;
        private bool isInitializing;

        /// <summary>
        /// The backslashes make each slash literal instead of the culture's date separator, so
        /// parsing behaves the same under every culture; day precedes month and hours are 24-hour.
        /// </summary>
        public const string DATETIME_FORMAT = @"dd\/MM\/yyyy HH:mm:ss";

        public Device()
        {
            this.type = DeviceType.Generic;
            this.status = AvailabilityStatusType.NotAvailable;
            // Starts with one empty capability so UpdateStatus has at least one status to take the
            // maximum of.
            this.Capabilities = new List<ICapability>() { new Capability() };
            this.LastSeenDiscoveryIndex = -1;
            // Executing this command runs TriggerObjectChanged, which re-announces
            // IsBluetoothDevice and applies the NoPin check.
            this.TriggerCanBeDeletedUpdate = new DelegateCommand(this.TriggerObjectChanged);
            this.CanBeReset = false;
            this.isInitializing = false;
            // Each new device gets a fresh identifier; the copy constructor then overwrites it
            // with the source's.
            this.guid = System.Guid.NewGuid().ToString();
            // An early placeholder previous sighting lets the LastSeenInfo setter accept the first
            // real timestamp, since any later time compares greater.
            this.PrevLastSeenInfo = new Tuple<DateTime, GeoCoordinate, string>(new DateTime(1900, 01, 01, 01, 00, 00), null, string.Empty);
        }

        /// <summary>
        /// Copies names, type, status and Guid, and rebuilds each capability as a new Capability
        /// holding its EndPointReference, Id, Name, properties and services; capability status and
        /// last-seen data are not carried over. Assigning Status through the property refreshes
        /// LastStatusChange whenever the source status differs from the default NotAvailable.
        /// </summary>
        public Device(Device other)
            : this()
        {
            Tracer.Trace("Device Copy Ctor");
            this.FriendlyName = other.FriendlyName;
            this.Type = other.Type;
            this.Status = other.Status;
            this.Nickname = other.Nickname;
            this.Guid = other.Guid;
            // Replaces the placeholder capability from the default constructor so only the copied
            // capabilities remain.
            Capabilities = new List<ICapability>();
            Capability capa;
            foreach (var c in other.Capabilities)
            {
                capa = new Capability { EndPointReference = c.EndPointReference, Id = c.Id, Name = c.Name };

                foreach (var k in c.Properties.Keys)
                {
                    capa.Properties.Add(k, c.Properties[k]);
                }

                foreach (var s in c.Services)
                {
                    capa.Services.Add(s);
                }
                this.Capabilities.Add(capa);
            }
        }

        public string Nickname
        {
            get
            {
                return this.nickname;
            }
            set
            {
                // Line feeds are removed, so a name split by a line feed joins into one; carriage
                // returns are kept.
                if (!string.IsNullOrEmpty(value) && value.Contains("\n"))
                {
                    value = value.Replace("\n", string.Empty);
                }
                this.SetProperty(ref this.nickname, value);
            }
        }

        /// <summary>
        /// Returns the device itself so bindings on Self re-evaluate whenever Status or Type raises
        /// a change under this name.
        /// </summary>
        public IDevice Self
        {
            get
            {
                return this;
            }
        }

        public AvailabilityStatusType Status
        {
            get
            {
                return this.status;
            }
            set
            {
                // Follow-up work runs only when SetProperty reports a real change, so assigning
                // the same status again keeps the old LastStatusChange.
                if (SetProperty(ref this.status, value))
                {
                    this.LastStatusChange = DateTime.UtcNow;
                    if (this.status == AvailabilityStatusType.Connected)
                    {
                        // Clearing LastSeenInfo first moves the old value into PrevLastSeenInfo,
                        // which the next line then clears, leaving both null so the next sighting
                        // is accepted unconditionally.
                        this.LastSeenInfo = null;
                        this.PrevLastSeenInfo = null;
                    }
                    NotifyPropertyChanged(GetPropertyName(() => this.Self));
                }
            }
        }

        public DateTime LastStatusChange { get; set; }

        public DeviceType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                if (SetProperty(ref this.type, value))
                {
                    NotifyPropertyChanged(GetPropertyName(() => this.Self));
                }
            }
        }

        public DeviceUpdateType UpdateType
        {
            get
            {
                return this.updateType;
            }
            set
            {
                SetProperty(ref this.updateType, value);
            }
        }

        public string Guid
        {
            get
            {
                return this.guid;
            }
            set
            {
                // Unlike the other setters this one raises no change notification.
                this.guid = value;
            }
        }

        public string FriendlyName
        {
            get
            {
                return this.friendlyName;
            }
            set
            {
                this.SetProperty(ref this.friendlyName, value);
            }
        }

        public int LastSeenDiscoveryIndex { get; set; }

        public List<ICapability> Capabilities { get; set; }

        public ICommand TriggerCanBeDeletedUpdate { get; private set; }

        public bool CanBePinned { get; set; }

        public bool CanBeReset { get; set; }

        public bool IsInitializing
        {
            get
            {
                return this.isInitializing;
            }
            set
            {
                SetProperty(ref this.isInitializing, value);
            }
        }

        public bool IsBluetoothDevice
        {
            get
            {
                // Reads the first capability holding bt-device-mac-address; a missing key and an
                // empty value both yield false.
                return (CapabilityPropertyValue(this.Capabilities, "bt-device-mac-address") != string.Empty);
            }
        }

        public Tuple<DateTime, GeoCoordinate, string> LastSeenInfo
        {
            get
            {
                return this.lastSeenInfo;
            }
            set
            {
                // Accepts the value when clearing, when no previous sighting exists, when its time
                // is later than the previous (not the current) sighting, or when the location
                // differs. Example: previous 10:00, current 11:00, a new 10:30 at the same place
                // is accepted because it beats 10:00, and 11:00 becomes the previous one. Rejected
                // values raise no notification.
                if (value == null || this.PrevLastSeenInfo == null || this.PrevLastSeenInfo.Item1 < value.Item1 || this.PrevLastSeenInfo.Item2 != value.Item2)
                {
                    this.PrevLastSeenInfo = this.lastSeenInfo;
                    this.lastSeenInfo = value;
                    NotifyPropertyChanged(GetPropertyName(() => this.LastSeenInfo));
                }
            }
        }

        public Tuple<DateTime, GeoCoordinate, string> PrevLastSeenInfo { get; set; }
        
        public uint BLEDeviceHeartBeats { get; set; }

        /// <summary>
        /// Takes the maximum capability status by declaration order, e.g. NotAvailable and
        /// Connected give Connected. Assigning Status applies its side effects; an empty capability
        /// list makes Max throw InvalidOperationException.
        /// </summary>
        public AvailabilityStatusType UpdateStatus()
        {
            List<AvailabilityStatusType> statuses = new List<AvailabilityStatusType>();
            foreach (var capability in this.Capabilities)
            {
                statuses.Add(capability.Status);
            }

            this.Status = statuses.Max();
            return this.Status;
        }

        public void TriggerObjectChanged()
        {
            // IsBluetoothDevice has no setter, so bindings learn of capability changes affecting
            // it only through this notification.
            NotifyPropertyChanged(GetPropertyName(() => this.IsBluetoothDevice));
            // A NoPin value of exactly "1" on the first capability carrying that key disables
            // pinning; the notification fires only when the flag actually flips.
            if (CapabilityPropertyValue(this.Capabilities, "NoPin") == "1" && this.CanBePinned)
            {
                this.CanBePinned = false;
                NotifyPropertyChanged(GetPropertyName(() => this.CanBePinned));
            }
        }

        public override int GetHashCode()
        {
            // Hashing FriendlyName alone stays consistent with Equals, which requires equal
            // friendly names.
            return FriendlyName.GetHashCode();
        }

        public void TriggerSelfChanged()
        {
            // Lets callers force bindings on Self to refresh after changes the setters do not
            // report.
            NotifyPropertyChanged(GetPropertyName(() => this.Self));
        }

        /// <summary>
        /// Minimal ICommand around an Action: CanExecute is true while an action is set, replacing
        /// the action raises CanExecuteChanged, and Execute ignores its parameter.
        /// </summary>
        private class DelegateCommand : ICommand
        {
            private Action action;

            public DelegateCommand(Action action)
            {
                Action = action;
            }

            public Action Action
            {
                get
                {
                    return action;
                }
                set
                {
                    if (action != value)
                    {
                        action = value;
                        if (CanExecuteChanged != null)
                        {
                            CanExecuteChanged(this, new EventArgs());
                        }
                    }
                }
            }

            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                return this.Action != null;
            }

            public void Execute(object parameter)
            {
                this.Action();
            }
        }

        public override bool Equals(object obj)
        {
            IDevice otherDevice = obj as IDevice;
            if (otherDevice == null)
            {
                return false;
            }

            // Status, Type and Guid are not compared. The counts must match, and each of the other
            // device's capabilities must equal some capability here by ICapability.Equals.
            if (otherDevice.FriendlyName != this.FriendlyName ||
                otherDevice.Nickname != this.Nickname ||
                this.Capabilities.Count != otherDevice.Capabilities.Count ||
                !this.ContainsCapabilities(otherDevice.Capabilities))
            {
                return false;
            }

            return true;
        }

        public void SetType(string type)
        {
            try
            {
                // Enum.Parse is case-sensitive here; null, empty or unknown names throw and fall
                // back to Generic.
                Type = (DeviceType)Enum.Parse(typeof(DeviceType), type);
            }
            catch
            {
                Type = DeviceType.Generic;
            }
        }

        public void SetLastStatusChange(string dateTime)
        {
            // Empty input leaves LastStatusChange unchanged, and malformed text is only traced.
            if (!string.IsNullOrEmpty(dateTime))
            {
                try
                {
                    this.LastStatusChange = DateTime.ParseExact(dateTime, DATETIME_FORMAT, DateTimeFormatInfo.InvariantInfo);
                }
                catch (Exception e)
                {
                    Tracer.Trace("Device.SetLastStatusChange exception: date/time invalid." + e.Message);
                }
            }
        }

        public void SetLastSeenInfo(string dateTime, string latitude, string longitude, string place)
        {
            GeoCoordinate location = null;
            // Coordinates are optional: if either is missing or fails to parse with invariant
            // culture, which expects a dot as decimal separator, location stays null and the
            // sighting is still recorded.
            if (!string.IsNullOrEmpty(latitude) && !string.IsNullOrEmpty(longitude))
            {
                try
                {
                    location = new GeoCoordinate(double.Parse(latitude, CultureInfo.InvariantCulture), double.Parse(longitude, CultureInfo.InvariantCulture));
                }
                catch (Exception e)
                {
                    Tracer.Trace("Device.SetLastSeenInfo exception: coordinates invalid." + e.Message);
                }
            }

            // Without a date nothing is stored; a parsed sighting still passes through the
            // LastSeenInfo setter, which may reject it.
            if (!string.IsNullOrEmpty(dateTime))
            {
                try
                {
                    this.LastSeenInfo = new Tuple<DateTime, GeoCoordinate, string>(DateTime.ParseExact(dateTime, DATETIME_FORMAT, DateTimeFormatInfo.InvariantInfo), location, place);
                }
                catch (Exception e)
                {
                    Tracer.Trace("Device.SetLastSeenInfo exception: date/time invalid." + e.Message);
                }
            }
        }

        public bool HasEndPointReference(string reference)
        {
            // True when any capability carries exactly this reference string.
            return Capabilities.Any(c => c.EndPointReference == reference);
        }

        protected string ValueOfProperty(ICapability capa, string propertyKey)
        {
            // Returns an empty string when the key is absent.
            return capa.Properties.ContainsKey(propertyKey) ? capa.Properties[propertyKey] : string.Empty;
        }

        /// <summary>
        /// Records combine unless both carry bt-device-mac-address; if only one does, they can
        /// still combine. Otherwise they combine when friendly names match and at least one side
        /// lacks mac-address, or when the first mac-address values found on each side are equal.
        /// </summary>
        public bool CanCombine(IDevice otherDevice)
        {
            bool fnMatch = this.FriendlyName == otherDevice.FriendlyName;
            bool macMissing = (string.Empty == CapabilityPropertyValue(this.Capabilities, "mac-address")) || (string.Empty == CapabilityPropertyValue(otherDevice.Capabilities, "mac-address"));
            // When neither side has mac-address both values are empty and compare equal, so two
            // such devices combine even with different friendly names.
            bool macMatch = HasSameValueForProperty(otherDevice.Capabilities, "mac-address");
            bool isBtDevice = (CapabilityPropertyValue(this.Capabilities, "bt-device-mac-address") != string.Empty) && (CapabilityPropertyValue(otherDevice.Capabilities, "bt-device-mac-address") != string.Empty);
            if( (!isBtDevice) && 
                ((fnMatch && macMissing != false) ||
                (macMatch)))
            {
                return true;
            }
            return false;
        }

        public bool Combine(IDevice otherDevice)
        {
            // Nothing is merged when the records cannot combine or the other has no capability
            // list.
            if (!CanCombine(otherDevice) || otherDevice.Capabilities == null)
            {
                return false;
            }

            try
            {
                // Type and names are taken over only when the other record's type is more
                // specific.
                if (IsMoreSpecificType(otherDevice.Type))
                {
                    this.Type = otherDevice.Type;
                    // ONLY if nickname is a friendlyname copy the new one
                    if ( this.FriendlyName == this.Nickname ) 
                    {
                        this.Nickname = otherDevice.Nickname;
                    }
                    // Must follow the nickname check, which compares against the old friendly
                    // name.
                    this.FriendlyName = otherDevice.FriendlyName;
                }

                // The result reports whether any capability was added, not whether type or names
                // changed.
                return CopyNewCapabilities(otherDevice.Capabilities);
            }
            catch (InvalidOperationException e)
            {
                // Breaks into an attached debugger, then traces the error and reports failure.
                if (Debugger.IsAttached)
                    Debugger.Break();

                Tracer.Trace("Device Combine exception " + e.Message);
                return false;
            }
        }

        public string CapabilityPropertyValue(List<ICapability> capas, string propertyKey)
        {
            // Scans in list order and returns the first match, so an earlier capability with an
            // empty value hides a later non-empty one; an absent key also gives an empty string.
            foreach (var c in capas)
            {
                if (c.Properties.ContainsKey(propertyKey))
                {
                    return c.Properties[propertyKey];
                }
            }

            return string.Empty;
        }

        public bool IsNFCOnlyDevice()
        {
            try
            {
                // True only for exactly one capability whose connection-type is lowercase nfc; any
                // exception during the check yields false.
                if (this.Capabilities.Count == 1 &&
                    this.Capabilities.FirstOrDefault().Properties.ContainsKey("connection-type") &&
                    this.Capabilities.FirstOrDefault().Properties["connection-type"] == "nfc")
                {
                    return true;
                }
            }
            catch { }
            return false;
        }

        protected bool CopyNewCapabilities(List<ICapability> list)
        {
            // New capabilities are gathered first and appended after the scan, so Capabilities is
            // not modified while being enumerated. The other device's capability objects are added
            // as they are, so both devices then share them.
            List<ICapability> newCapabilities = new List<ICapability>();
            bool found;

            foreach (var c in list)
            {
                found = false;
                foreach (var dc in this.Capabilities)
                {
                    if (dc.Equals(c))
                    {
                        found = true;
                    }
                }

                if (!found)
                {
                    newCapabilities.Add(c);
                }
            }

            if (newCapabilities.Count > 0)
            {
                this.Capabilities.AddRange(newCapabilities);
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when every capability in the list equals some capability here; an empty list gives
        /// true.
        /// </summary>
        protected bool ContainsCapabilities(List<ICapability> list)
        {
            bool found;

            foreach (var c in list)
            {
                found = false;
                foreach (var dc in this.Capabilities)
                {
                    if (dc.Equals(c))
                    {
                        found = true;
                    }
                }

                if (!found)
                {
                    return false;
                }
            }

            return true;
        }

        protected bool HasSameValueForProperty(List<ICapability> otherCapas, string property)
        {
            // Compares the first-found values; when both sides lack the key both are empty and
            // count as equal.
            var sourceValue = CapabilityPropertyValue(this.Capabilities, property);
            var targetValue = CapabilityPropertyValue(otherCapas, property);
            return sourceValue == targetValue;
        }

        private bool IsMoreSpecificType(DeviceType other)
        {
            // True when this device's type is declared after the other's, so a lower-declared
            // DeviceType counts as more specific.
            return Type.CompareTo(other) > 0;
        }
    }
}
