/*
 * Groups device items into one observable collection per DeviceCategory. A static table maps each
 * DeviceType to a category and is built lazily on first lookup; CreateGroups makes an empty group
 * for every category, then asks the caller's key delegate for each item's device type and places
 * the item in the group whose position equals the category's numeric value.
 */
namespace Nokia.DeviceHub.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Nokia.DeviceHub.Models;

    public class DeviceCategoryGroup<T> : ObservableCollection<T>
    {
        #region Delegates

        /// <summary>
        /// Supplied by callers of CreateGroups to read a DeviceType from an item.
        /// </summary>
        public delegate DeviceType GetKeyDelegate(T item);
        #endregion

        public readonly object SyncRoot = new object();

        /// <summary>
        /// Constructor. 
        /// </summary>
        public DeviceCategoryGroup(DeviceCategory key){
            this.Key = key;
        }

        /// <summary>
        /// Null until LoadDeviceCategoryMapping runs; MapDeviceTypeToCategory triggers that on
        /// first use.
        /// </summary>
        public static IDictionary<DeviceType, DeviceCategory> DeviceCategoryMapping { get; private set; }

        public DeviceCategory Key { get; private set; }

        public static DeviceCategory MapDeviceTypeToCategory(DeviceType devType){
            if (DeviceCategoryMapping == null){
                LoadDeviceCategoryMapping();
            }
            // Device types absent from the table map to Other, the same result as Generic.
            if (DeviceCategoryMapping.ContainsKey(devType)){
                return DeviceCategoryMapping[devType];
            }
            return DeviceCategory.Other;
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each DeviceType may appear only once here;
        /// the finished table replaces the property in a single assignment.
        /// </summary>
        public static void LoadDeviceCategoryMapping(){
            var tmp = new Dictionary<DeviceType, DeviceCategory>();
            tmp.Add(DeviceType.Generic, DeviceCategory.Other);
            tmp.Add(DeviceType.Speaker, DeviceCategory.Speakers);
            tmp.Add(DeviceType.MiniSpeaker, DeviceCategory.Speakers);
            tmp.Add(DeviceType.HeartRateMonitor, DeviceCategory.Fitness);
            tmp.Add(DeviceType.LightBluetoothKeyboardTouch, DeviceCategory.Keyboards);
            tmp.Add(DeviceType.LightBluetoothKeyboard, DeviceCategory.Keyboards);
            tmp.Add(DeviceType.WH505, DeviceCategory.Headphones);
            tmp.Add(DeviceType.CarHandsfree, DeviceCategory.CarKits);
            tmp.Add(DeviceType.ModemHandfree, DeviceCategory.CarKits);
            tmp.Add(DeviceType.WirelessChargingHardware209, DeviceCategory.Chargers);
            tmp.Add(DeviceType.BH505, DeviceCategory.Headsets);
            tmp.Add(DeviceType.BH805, DeviceCategory.Headsets);
            tmp.Add(DeviceType.BH905, DeviceCategory.Headsets);
            tmp.Add(DeviceType.SpeakerPhone, DeviceCategory.CarKits);
            tmp.Add(DeviceType.WiredOfficeHeadset, DeviceCategory.Headsets);
            tmp.Add(DeviceType.HeadsetPre2009, DeviceCategory.Headsets);
            tmp.Add(DeviceType.WHMultiLink, DeviceCategory.Headsets);
            tmp.Add(DeviceType.Nokia3pp, DeviceCategory.Headsets);
            tmp.Add(DeviceType.WirelessChargingHardware208, DeviceCategory.Other);
            tmp.Add(DeviceType.WirelessChargingHardware105, DeviceCategory.Other);
            tmp.Add(DeviceType.WirelessChargingHardware207, DeviceCategory.Other);
            tmp.Add(DeviceType.Reaction, DeviceCategory.Headsets);
            tmp.Add(DeviceType.WH305, DeviceCategory.Headphones);
            tmp.Add(DeviceType.LaserKeyboard, DeviceCategory.Keyboards);
            DeviceCategoryMapping = tmp;
        }

        public static ObservableCollection<DeviceCategoryGroup<T>> CreateGroups(IEnumerable<T> items, GetKeyDelegate getKey, bool sort){
            ObservableCollection<DeviceCategoryGroup<T>> groups = CreateGroups();

            foreach (T item in items){
                int index = 0;
                // The category's numeric value doubles as the group position, which lines up only
                // when DeviceCategory values run 0, 1, 2 and so on; e.g. a category of value 3
                // puts the item in the fourth group created.
                index = (int)MapDeviceTypeToCategory(getKey(item));
                // Items whose category value falls outside the created groups are dropped instead
                // of causing an index error.
                if (index >= 0 && index < groups.Count){
                    groups[index].Add(item);
                }
            }
            return groups;
        } 

        private static ObservableCollection<DeviceCategoryGroup<T>> CreateGroups(){
            ObservableCollection<DeviceCategoryGroup<T>> groups = new ObservableCollection<DeviceCategoryGroup<T>>();
            // Enum.GetValues yields values in ascending numeric order, so groups[i] holds the
            // category of value i when the values are contiguous from zero.
            foreach (DeviceCategory key in Enum.GetValues(typeof(DeviceCategory))){
                groups.Add(new DeviceCategoryGroup<T>(key));
            }
            return groups;
        }
    }
}
