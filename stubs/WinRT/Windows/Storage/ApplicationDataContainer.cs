// Stand-in for Windows.Storage.ApplicationDataContainer (Windows Runtime): a settings container kept
// in a file under the stand-in's data folder.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Windows.Storage
{
    public sealed class ApplicationDataContainer : IDisposable
    {
        private readonly SettingsFile file;
        private readonly Dictionary<string, ApplicationDataContainer> containers = new Dictionary<string, ApplicationDataContainer>(StringComparer.OrdinalIgnoreCase);

        internal ApplicationDataContainer(SettingsFile file, string name, ApplicationDataLocality locality)
        {
            this.file = file;
            this.Name = name;
            this.Locality = locality;
            this.Values = new ApplicationDataContainerSettings(file);
        }

        public string Name { get; private set; }

        public ApplicationDataLocality Locality { get; private set; }

        public ApplicationDataContainerSettings Values { get; private set; }

        public IReadOnlyDictionary<string, ApplicationDataContainer> Containers
        {
            get
            {
                lock (this.file)
                {
                    return new ReadOnlyDictionary<string, ApplicationDataContainer>(new Dictionary<string, ApplicationDataContainer>(this.containers, StringComparer.OrdinalIgnoreCase));
                }
            }
        }

        internal IEnumerable<KeyValuePair<string, ApplicationDataContainer>> ChildContainers
        {
            get { return this.containers; }
        }

        public ApplicationDataContainer CreateContainer(string name, ApplicationDataCreateDisposition disposition)
        {
            if (string.IsNullOrEmpty(name) || name.Length > 255)
            {
                throw new ArgumentException("A container name must have 1 to 255 characters.", "name");
            }

            lock (this.file)
            {
                ApplicationDataContainer container;
                if (this.containers.TryGetValue(name, out container))
                {
                    return container;
                }

                if (disposition == ApplicationDataCreateDisposition.Existing)
                {
                    throw new InvalidOperationException("The settings container '" + name + "' does not exist.");
                }

                container = new ApplicationDataContainer(this.file, name, this.Locality);
                this.containers.Add(name, container);
                this.file.Save();
                return container;
            }
        }

        public void DeleteContainer(string name)
        {
            lock (this.file)
            {
                if (this.containers.Remove(name))
                {
                    this.file.Save();
                }
            }
        }

        internal ApplicationDataContainer LoadContainer(string name)
        {
            var container = new ApplicationDataContainer(this.file, name, this.Locality);
            this.containers[name] = container;
            return container;
        }

        public void Dispose()
        {
        }
    }
}
