/*
 * Maps a Bluetooth device's class to the application's DeviceType. The constructor fills a table
 * keyed by major device class, with one private detector per class. DetectDeviceType finds the
 * entry for the device's major class and calls it. Each detector parses the minor class into that
 * class's own minor enum and switches it onto a DeviceType. A major class without an entry, or a
 * minor value without a case, gives DeviceType.Unknown. Toy devices are the exception: they always
 * give Toy.
 */
namespace Nokia.DeviceHub.Discovery.Bluetooth.Implementation
{
    using Models;
    using Common;
    using System;
    using System.Collections.Generic;

    public class BluetoothDeviceTypeDetector : IBluetoothDeviceTypeDetector
    {
        /// <summary>
        /// Built once in the constructor and not changed afterwards. Supporting another major class
        /// means adding an entry here plus a detector method.
        /// </summary>
        private Dictionary<ClassOfDeviceType.ClassOfDeviceMajorType, Func<BluetoothDevice, DeviceType>> detectionTable;

        public BluetoothDeviceTypeDetector()
        {
            detectionTable = new Dictionary<ClassOfDeviceType.ClassOfDeviceMajorType, Func<BluetoothDevice, DeviceType>>()
            { 
                { ClassOfDeviceType.ClassOfDeviceMajorType.Phone, DetectedPhoneTypes},
                { ClassOfDeviceType.ClassOfDeviceMajorType.Computer, DetectedComputerTypes},
                { ClassOfDeviceType.ClassOfDeviceMajorType.AudioVideo, DetectAudioVideoTypes},
                { ClassOfDeviceType.ClassOfDeviceMajorType.Peripheral, DetectPeripheralTypes},
                { ClassOfDeviceType.ClassOfDeviceMajorType.Imaging, DetectImagingTypes},
                { ClassOfDeviceType.ClassOfDeviceMajorType.Health, DetectHealthTypes},
                { ClassOfDeviceType.ClassOfDeviceMajorType.Wearable, DetectWearableTypes},
                { ClassOfDeviceType.ClassOfDeviceMajorType.Toy, DetectToyTypes},
            };
        }

        public DeviceType DetectDeviceType(BluetoothDevice device)
        {
            // Starting at Unknown means a device whose major class has no table entry returns
            // Unknown. The loop compares keys in turn and stops at the first match. Dictionary
            // keys are unique, so at most one detector runs, the same result a direct TryGetValue
            // lookup gives.
            DeviceType type = DeviceType.Unknown;
            foreach (ClassOfDeviceType.ClassOfDeviceMajorType key in detectionTable.Keys)
            {
                if (device.ClassOfDevice.DeviceMajor == key)
                {
                    type = detectionTable[key](device);
                    break;
                }
            }

            return type;
        }

        private DeviceType DetectedPhoneTypes(BluetoothDevice device)
        {
            // DeviceMinor is parsed as a member name or numeric text into the phone minor enum.
            // Enum.Parse throws ArgumentException when the text is neither, and nothing here
            // catches it. Numeric text for an undefined member still parses and reaches the
            // default branch.
            var deviceMinorType = (ClassOfDeviceType.ClassOfDeviceMinorPhoneType)Enum.Parse(typeof(ClassOfDeviceType.ClassOfDeviceMinorPhoneType), device.ClassOfDevice.DeviceMinor);
            DeviceType type = DeviceType.Unknown;
            switch (deviceMinorType)
            {
                case ClassOfDeviceType.ClassOfDeviceMinorPhoneType.Cellular:
                    type = DeviceType.Mobile;
                    break;
                case ClassOfDeviceType.ClassOfDeviceMinorPhoneType.Smart:
                    type = DeviceType.SmartPhone;
                    break;
                // WiredModem is listed by name but gives the same Unknown as the default branch.
                case ClassOfDeviceType.ClassOfDeviceMinorPhoneType.WiredModem:
                    type = DeviceType.Unknown;
                    break;
                default:
                    break;
            }

            return type;
        }

        private DeviceType DetectedComputerTypes(BluetoothDevice device)
        {
            // Same parsing as the phone detector, using the computer minor enum, with the same
            // exception on unparseable text.
            var deviceMinorType = (ClassOfDeviceType.ClassOfDeviceMinorComputerType)Enum.Parse(typeof(ClassOfDeviceType.ClassOfDeviceMinorComputerType), device.ClassOfDevice.DeviceMinor);
            DeviceType type = DeviceType.Unknown;
            switch (deviceMinorType)
            {
                case ClassOfDeviceType.ClassOfDeviceMinorComputerType.Desktop:
                    type = DeviceType.DesktopComputer;
                    break;
                case ClassOfDeviceType.ClassOfDeviceMinorComputerType.Laptop:
                    type = DeviceType.LaptopComputer;
                    break;
                case ClassOfDeviceType.ClassOfDeviceMinorComputerType.Palm:
                    type = DeviceType.Unknown;
                    break;
                // Example: a computer whose minor is Handheld returns Tablet, one reporting Laptop
                // returns LaptopComputer, and one reporting Palm returns Unknown, like any
                // unlisted minor.
                case ClassOfDeviceType.ClassOfDeviceMinorComputerType.Handheld:
                    type = DeviceType.Tablet;
                    break;
                default:
                    break;
            }

            return type;
        }

        private DeviceType DetectAudioVideoTypes(BluetoothDevice device)
        {
            // Several minors share a result. Headset and HeadsetHandsfree both give Headset, and
            // Loudspeaker and VideoDisplayLoudspeaker both give PortableSpeakers.
            var deviceMinorType = (ClassOfDeviceType.ClassOfDeviceMinorAudioType)Enum.Parse(typeof(ClassOfDeviceType.ClassOfDeviceMinorAudioType), device.ClassOfDevice.DeviceMinor);
            DeviceType type = DeviceType.Unknown;
            switch (deviceMinorType)
            {
                case ClassOfDeviceType.ClassOfDeviceMinorAudioType.Headphones:
                    type = DeviceType.Headphone;
                    break;
                case ClassOfDeviceType.ClassOfDeviceMinorAudioType.Headset:
                case ClassOfDeviceType.ClassOfDeviceMinorAudioType.HeadsetHandsfree:
                    type = DeviceType.Headset;
                    break;
                case ClassOfDeviceType.ClassOfDeviceMinorAudioType.Handsfree:
                    type = DeviceType.CarHandsFreeSystem;
                    break;
                case ClassOfDeviceType.ClassOfDeviceMinorAudioType.SetTopBox:
                    type = DeviceType.TVDisplay;
                    break;
                case ClassOfDeviceType.ClassOfDeviceMinorAudioType.Loudspeaker:
                case ClassOfDeviceType.ClassOfDeviceMinorAudioType.VideoDisplayLoudspeaker:
                    type = DeviceType.PortableSpeakers;
                    break;
                // Microphone, PortableAudio and CarAudio are named but fall through to default
                // with every other minor, so they return Unknown.
                case ClassOfDeviceType.ClassOfDeviceMinorAudioType.Microphone:
                case ClassOfDeviceType.ClassOfDeviceMinorAudioType.PortableAudio:
                case ClassOfDeviceType.ClassOfDeviceMinorAudioType.CarAudio:
                default:
                    break;
            }

            return type;
        }

        private DeviceType DetectPeripheralTypes(BluetoothDevice device)
        {
            var deviceMinorType = (ClassOfDeviceType.ClassOfDeviceMinorPeripheralType)Enum.Parse(typeof(ClassOfDeviceType.ClassOfDeviceMinorPeripheralType), device.ClassOfDevice.DeviceMinor);
            DeviceType type = DeviceType.Unknown;
            switch (deviceMinorType)
            {
                // Gamepad and Joystick both map to GamingDevice and Keyboard to Keyboard; other
                // peripheral minors return Unknown.
                case ClassOfDeviceType.ClassOfDeviceMinorPeripheralType.Gamepad:
                    type = DeviceType.GamingDevice;
                    break;
                case ClassOfDeviceType.ClassOfDeviceMinorPeripheralType.Joystick:
                    type = DeviceType.GamingDevice;
                    break;
                case ClassOfDeviceType.ClassOfDeviceMinorPeripheralType.Keyboard:
                    type = DeviceType.Keyboard;
                    break;
                default:
                    break;
            }

            return type;
        }

        private DeviceType DetectImagingTypes(BluetoothDevice device)
        {
            // Camera, Display and Printer each get their own DeviceType, with Display becoming
            // Monitor; other imaging minors return Unknown.
            var deviceMinorType = (ClassOfDeviceType.ClassOfDeviceMinorImagingType)Enum.Parse(typeof(ClassOfDeviceType.ClassOfDeviceMinorImagingType), device.ClassOfDevice.DeviceMinor);
            DeviceType type = DeviceType.Unknown;
            switch (deviceMinorType)
            {
                case ClassOfDeviceType.ClassOfDeviceMinorImagingType.Camera:
                    type = DeviceType.Camera;
                    break;
                case ClassOfDeviceType.ClassOfDeviceMinorImagingType.Display:
                    type = DeviceType.Monitor;
                    break;
                case ClassOfDeviceType.ClassOfDeviceMinorImagingType.Printer:
                    type = DeviceType.Printer;
                    break;
                default:
                    break;
            }

            return type;
        }

        private DeviceType DetectHealthTypes(BluetoothDevice device)
        {
            var deviceMinorType = (ClassOfDeviceType.ClassOfDeviceMinorHealthType)Enum.Parse(typeof(ClassOfDeviceType.ClassOfDeviceMinorHealthType), device.ClassOfDevice.DeviceMinor);
            DeviceType type = DeviceType.Unknown;
            // Only the HeartPulseMonitor minor yields a known type here; every other health minor
            // returns Unknown.
            if (deviceMinorType == ClassOfDeviceType.ClassOfDeviceMinorHealthType.HeartPulseMonitor)
            {
                type = DeviceType.SmartScale;
            }

            return type;
        }

        private DeviceType DetectWearableTypes(BluetoothDevice device)
        {
            // WristWatch maps to Watch and Helmet to Helmet; any other wearable minor returns
            // Unknown.
            var deviceMinorType = (ClassOfDeviceType.ClassOfDeviceMinorWearableType)Enum.Parse(typeof(ClassOfDeviceType.ClassOfDeviceMinorWearableType), device.ClassOfDevice.DeviceMinor);
            DeviceType type = DeviceType.Unknown;
            switch (deviceMinorType)
            {
                case ClassOfDeviceType.ClassOfDeviceMinorWearableType.WristWatch:
                    type = DeviceType.Watch;
                    break;
                case ClassOfDeviceType.ClassOfDeviceMinorWearableType.Helmet:
                    type = DeviceType.Helmet;
                    break;
                default:
                    break;
            }

            return type;
        }

        private DeviceType DetectToyTypes(BluetoothDevice device)
        {
            // The minor class is never read, so no parsing happens and no Enum.Parse exception can
            // occur for toys. Every Toy-class device returns Toy.
            return DeviceType.Toy;
        }
    }
}
