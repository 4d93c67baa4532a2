using System;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Discovery.Bluetooth.Implementation
{
    /// <summary>
    /// Class representing bluetooth device's class of service.
    /// </summary>
    public class ClassOfDeviceType
    {
        /// <summary>
        /// Service major class of bluetooth device.
        /// </summary>
        [Flags]
        public enum ClassOfServiceMajorType
        {
            /// <summary>
            /// Flag values that can be combined; for example Audio | Telephony is 768. Values 2 and
            /// 4 have no name.
            /// </summary>
            LimitedDiscoverableMode = 1,
            Positioning = 8,
            Networking = 16,
            Rendering = 32,
            Capturing = 64,
            ObjectTransfer = 128,
            Audio = 256,
            Telephony = 512,
            Information = 1024
        }

        /// <summary>
        /// Device major class of bluetooth device.
        /// </summary>
        public enum ClassOfDeviceMajorType
        {
            /// <summary>
            /// Majors run 0 to 9, then Uncategorized is 31. The constructor casts any int, so other
            /// values stay unnamed numbers.
            /// </summary>
            Miscellaneous = 0,
            Computer,
            Phone,
            AccessPoint,
            AudioVideo,
            Peripheral,
            Imaging,
            Wearable,
            Toy,
            Health,
            Uncategorized = 31
        }

        /// <summary>
        /// Computing device class of the bluetooth device.
        /// </summary>
        public enum ClassOfDeviceMinorComputerType
        {
            Unclassified,
            Desktop,
            Server,
            Laptop,
            Handheld,
            Palm,
            Wearable

        }
        /// <summary>
        /// Phone device class of the bluetooth device.
        /// </summary>
        public enum ClassOfDeviceMinorPhoneType
        {
            Unclassified,
            Cellular,
            Cordless,
            Smart,
            WiredModem
        }
        /// <summary>
        /// Audio-Video device class of the bluetooth device.
        /// </summary>
        public enum ClassOfDeviceMinorAudioType
        {
            Unclassified,
            Headset,
            Handsfree,
            HeadsetHandsfree,
            Microphone,
            Loudspeaker,
            Headphones,
            PortableAudio,
            CarAudio,
            SetTopBox,
            HifiAudio,
            VCR,
            VideoCamera,
            Camcorder,
            VideoMonitor,
            VideoDisplayLoudspeaker,
            VideoDisplayConferencing,
            Reserved,
            GamingToy
        }

        /// <summary>
        /// Peripheral device class of the bluetooth device.
        /// </summary>
        public enum ClassOfDeviceMinorPeripheralType
        {
            /// <summary>
            /// Values 0 to 4 count up, but Keyboard and Pointer are single bits. A combined value
            /// such as 48 (Keyboard | Pointer) has no name here.
            /// </summary>
            NoCategory,
            Joystick,
            Gamepad,
            RemoteControl,
            Sensing,
            Keyboard = 16,
            Pointer = 32
        }

        /// <summary>
        /// Imaging device class of the bluetooth device.
        /// </summary>
        public enum ClassOfDeviceMinorImagingType
        {
            /// <summary>
            /// Bit values 4, 8, 16 and 32. A combination such as Camera | Printer (40) matches no
            /// member.
            /// </summary>
            Display = 1 << 2,
            Camera = 1 << 3,
            Scanner = 1 << 4,
            Printer = 1 << 5
        }

        /// <summary>
        /// Wearable device class of the bluetooth device.
        /// </summary>
        public enum ClassOfDeviceMinorWearableType
        {
            /// <summary>
            /// Starts at 1, so minor 0 has no name for this major, as with the Toy and Health
            /// tables.
            /// </summary>
            WristWatch = 1,
            Pager,
            Jacket,
            Helmet,
            Glasses
        }

        /// <summary>
        /// Toy device class of the bluetooth device.
        /// </summary>
        public enum ClassOfDeviceMinorToyType
        {
            Robot = 1,
            Vehicle,
            DollActionFigure,
            Controller,
            Game
        }

        /// <summary>
        /// Health device class of the bluetooth device.
        /// </summary>
        public enum ClassOfDeviceMinorHealthType
        {
            BloodPressureMonitor = 1,
            Thermometer,
            WeighingScale,
            GlucoseMeter,
            PulseOximeter,
            HeartPulseMonitor,
            HealthDataDisplay,
            StepCounter
        }

        private int minor;
        /// <summary>
        /// Values are cast without a range check. The raw minor is kept as given and only turned
        /// into a name when DeviceMinor is read.
        /// </summary>
        public ClassOfDeviceType(int major, int aminor, int serviceMajor)
        {
            DeviceMajor = (ClassOfDeviceMajorType)major;
            minor = aminor;
            ServiceMajor = (ClassOfServiceMajorType)serviceMajor;
        }


        /// <summary>
        /// Gets or sets the service major.
        /// </summary>
        /// <value>The service major.</value>
        public ClassOfServiceMajorType ServiceMajor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the device major.
        /// </summary>
        /// <value>The device major.</value>
        public ClassOfDeviceMajorType DeviceMajor
        {
            // Changing DeviceMajor also changes which minor table DeviceMinor reads, while the
            // stored minor number stays the same.
            get;
            set;
        }

        /// <summary>
        /// Gets the device minor number.
        /// </summary>
        /// <value>The device minor number.</value>
        public int DeviceMinorNumber
        {
            get { return minor; }
        }

        /// <summary>
        /// Gets the device minor.
        /// </summary>
        /// <value>The device minor name.</value>
        public string DeviceMinor
        {
            get
            {
                return MappedDeviceMinor;;
            }
        }

        /// <summary>
        /// Gets the device minor name given device minor number.
        /// </summary>
        /// <value>The mapped device minor.</value>
        private string MappedDeviceMinor
        {
            get
            {

                // Enum.GetName returns null when no member matches. So a known major with an
                // unmatched minor gives null, while Miscellaneous, Uncategorized and any unlisted
                // major give an empty string.
                string mappedDeviceMinor = string.Empty;
                switch (DeviceMajor)
                {
                    case ClassOfDeviceMajorType.Computer:
                        mappedDeviceMinor = Enum.GetName(typeof(ClassOfDeviceMinorComputerType), minor);
                        break;
                    case ClassOfDeviceMajorType.Phone:
                        mappedDeviceMinor = Enum.GetName(typeof(ClassOfDeviceMinorPhoneType), minor);
                        break;
                    case ClassOfDeviceMajorType.AudioVideo:
                        mappedDeviceMinor = Enum.GetName(typeof(ClassOfDeviceMinorAudioType), minor);
                        break;
                    case ClassOfDeviceMajorType.Health:
                        mappedDeviceMinor = Enum.GetName(typeof(ClassOfDeviceMinorHealthType), minor);
                        break;
                    case ClassOfDeviceMajorType.Imaging:
                        mappedDeviceMinor = Enum.GetName(typeof(ClassOfDeviceMinorImagingType), minor);
                        break;
                    case ClassOfDeviceMajorType.Peripheral:
                        mappedDeviceMinor = Enum.GetName(typeof(ClassOfDeviceMinorPeripheralType), minor);
                        break;
                    case ClassOfDeviceMajorType.Toy:
                        mappedDeviceMinor = Enum.GetName(typeof(ClassOfDeviceMinorToyType), minor);
                        break;
                    case ClassOfDeviceMajorType.Wearable:
                        mappedDeviceMinor = Enum.GetName(typeof(ClassOfDeviceMinorWearableType), minor);
                        break;
                    case ClassOfDeviceMajorType.Miscellaneous:
                    case ClassOfDeviceMajorType.Uncategorized:
                    default:
                        mappedDeviceMinor = string.Empty;
                        break;
                }

                return mappedDeviceMinor;

            }
        
        }
    }
}
