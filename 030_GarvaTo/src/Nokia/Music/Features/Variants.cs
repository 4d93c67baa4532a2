/*
 * Returns variant values from a replaceable dictionary. The result is an empty string when no
 * dictionary is set, the key is missing or the stored value is null.
 */
using System.Collections.Generic;

namespace Nokia.Music.Features
{
    public class Variants : ISetVariants
    {
        private IDictionary<string, string> _variants;

        public string Value(string key)
        {
            if (_variants == null)
            {
                return string.Empty;
            }

            string variant;
            _variants.TryGetValue(key, out variant);

            return variant ?? string.Empty;
        }

        public void Set(IDictionary<string, string> variants)
        {
            // The dictionary is kept by reference, so later changes the caller makes show up in
            // Value.
            _variants = variants;
        }
    }
}
