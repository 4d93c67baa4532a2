// Stand-in for the accessories around the phone and the phone's Bluetooth radio: the simulated devices of
// accessories.json (or the file DEVICEHUB_ACCESSORIES names), with a log of what the devices received
// (kept in Received and, where DEVICEHUB_ACCESSORIES_LOG names a file, appended there). Their state (pairing,
// connection, registry values, GATT values) is kept with the phone's data, <local app data>/StandIn.Accessories/<file
// name>, as the phone keeps it; a fresh data folder starts from the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Stubs.Accessories
{
    public static class AccessoryWorld
    {
        private static readonly object Sync = new object();
        private static List<SimulatedAccessory> accessories;
        private static readonly List<string> received = new List<string>();
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static bool radioOn = true;
        private static string statePath;

        /// <summary>Raised when an accessory's pairing or connection changes (the accessory, as it is now).</summary>
        public static event Action<SimulatedAccessory> AccessoryChanged;

        /// <summary>Raised when the radio is turned on or off.</summary>
        public static event Action<bool> RadioChanged;

        public static IList<SimulatedAccessory> Accessories
        {
            get
            {
                lock (Sync)
                {
                    if (accessories == null) Load(null);
                    return accessories;
                }
            }
        }

        public static bool RadioOn
        {
            get { return radioOn; }
            set
            {
                if (radioOn == value) return;
                radioOn = value;
                Record("radio " + (value ? "on" : "off"));
                RadioChanged?.Invoke(value);
            }
        }

        public static IReadOnlyList<string> Received
        {
            get { lock (Sync) return received.ToList(); }
        }

        /// <summary>Loads the devices from a JSON file: a list of SimulatedAccessory objects.</summary>
        public static void Load(string path)
        {
            path = path ?? Environment.GetEnvironmentVariable("DEVICEHUB_ACCESSORIES");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppContext.BaseDirectory, "accessories.json");
            }
            var list = new List<SimulatedAccessory>();
            var state = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "StandIn.Accessories", Path.GetFileName(path));
            if (File.Exists(state)) path = state;
            if (File.Exists(path))
            {
                list = JsonSerializer.Deserialize<List<SimulatedAccessory>>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip }) ?? list;
            }
            lock (Sync)
            {
                accessories = list;
                statePath = state;
            }
        }

        /// <summary>Replaces the devices (a test's own set).</summary>
        public static void Use(IEnumerable<SimulatedAccessory> devices)
        {
            lock (Sync)
            {
                accessories = devices.ToList();
                statePath = null;
                received.Clear();
                values.Clear();
                radioOn = true;
            }
        }

        public static SimulatedAccessory Find(string address)
        {
            var canonical = SimulatedAccessory.Canonical(address);
            return Accessories.FirstOrDefault(a => SimulatedAccessory.Canonical(a.Address) == canonical);
        }

        public static SimulatedAccessory Find(ulong address)
        {
            return Accessories.FirstOrDefault(a => a.AddressValue == address);
        }

        /// <summary>Accessories the radio can see now.</summary>
        public static IEnumerable<SimulatedAccessory> InRange
        {
            get { return RadioOn ? Accessories.Where(a => a.InRange).ToList() : new List<SimulatedAccessory>(); }
        }

        public static void Changed(SimulatedAccessory accessory)
        {
            values["LastUpdatedFlag"] = DateTime.UtcNow.Ticks.ToString();
            Save();
            AccessoryChanged?.Invoke(accessory);
        }

        /// <summary>A value of the phone's registry outside the per-device keys (e.g. LastUpdatedFlag).</summary>
        public static string GetValue(string name)
        {
            lock (Sync) return values.TryGetValue(name, out var v) ? v : null;
        }

        public static void SetValue(string name, string value)
        {
            lock (Sync) values[name] = value;
        }

        public static void Record(string line)
        {
            lock (Sync) received.Add(line);
            var log = Environment.GetEnvironmentVariable("DEVICEHUB_ACCESSORIES_LOG");
            if (!string.IsNullOrEmpty(log))
            {
                try { lock (Sync) File.AppendAllText(log, line + Environment.NewLine); } catch (IOException) { }
            }
            Save();
        }

        /// <summary>Keeps the devices' state in the phone's data (each change is recorded or announced after it is made).</summary>
        private static void Save()
        {
            lock (Sync)
            {
                if (statePath == null) return;
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(statePath));
                    File.WriteAllText(statePath, JsonSerializer.Serialize(accessories, new JsonSerializerOptions { WriteIndented = true, IgnoreReadOnlyProperties = true }));
                }
                catch (IOException) { }
                catch (InvalidOperationException) { } // changed while written: the change's own record saves it again
            }
        }
    }
}
