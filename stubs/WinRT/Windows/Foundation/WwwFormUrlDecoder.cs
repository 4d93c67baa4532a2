// Stand-in for Windows.Foundation.WwwFormUrlDecoder (Windows Runtime): the name=value pairs of a query.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Windows.Foundation
{
    public sealed class WwwFormUrlDecoder : IReadOnlyList<IWwwFormUrlDecoderEntry>
    {
        private readonly List<IWwwFormUrlDecoderEntry> entries = new List<IWwwFormUrlDecoderEntry>();

        public WwwFormUrlDecoder(string query)
        {
            foreach (var pair in (query ?? string.Empty).TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string name = Uri.UnescapeDataString((equals < 0 ? pair : pair.Substring(0, equals)).Replace('+', ' '));
                string value = equals < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(equals + 1).Replace('+', ' '));
                this.entries.Add(new Entry(name, value));
            }
        }

        public int Count
        {
            get { return this.entries.Count; }
        }

        public IWwwFormUrlDecoderEntry this[int index]
        {
            get { return this.entries[index]; }
        }

        /// <summary>The first value of a name; throws when the query has no such name, as the Windows Runtime does.</summary>
        public string GetFirstValueByName(string name)
        {
            var found = this.entries.FirstOrDefault(e => e.Name == name);
            if (found == null)
            {
                throw new ArgumentException("The query has no value named " + name + ".", "name");
            }

            return found.Value;
        }

        public IEnumerator<IWwwFormUrlDecoderEntry> GetEnumerator()
        {
            return this.entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private sealed class Entry : IWwwFormUrlDecoderEntry
        {
            public Entry(string name, string value)
            {
                this.Name = name;
                this.Value = value;
            }

            public string Name { get; private set; }

            public string Value { get; private set; }
        }
    }
}
