/*
 * Loads every public static field of a resource-ID type into a name-to-text dictionary at
 * construction and answers lookups from that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Nokia.Music.Features.ClientSpecific;

namespace Nokia.Music.Droid.Backgroundaudio.ClientSpecific
{
    public sealed class AndroidStringLoader : IStringLoader
    {
        private readonly Dictionary<string, string> _strings;

        public AndroidStringLoader(Type stringResources)
        {
            var fields = stringResources.GetFields(System.Reflection.BindingFlags.Static
                | System.Reflection.BindingFlags.Public);

            // Each field's value is unboxed to int and used as an Android string resource ID. A
            // field that is not an int would throw during construction.
            _strings = fields.ToDictionary(
                t => t.Name,
                t => Application.Context.GetString((int)t.GetValue(null)));
        }

        public string GetString(string key)
        {
            // An unknown key returns a visible marker instead of throwing. For example, "Title"
            // gives "~~~ Title ~~~".
            return _strings.ContainsKey(key)
                ? _strings[key]
                : string.Format("~~~ {0} ~~~", key);
        }
    }
}
