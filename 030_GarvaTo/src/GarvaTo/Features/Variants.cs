using System.Collections.Generic;

namespace GarvaTo.Features
{
    /// <summary>
    /// A collection of named values derived from cloud-based AB testing system, and
    /// can be used to identify which feature variants should be rolled out to this device.
    /// </summary>
    public class Variants : ISetVariants, IVariants
    {
        /// <summary>
        /// Stays null until Set is called; lookups return empty until then.
        /// </summary>
        IDictionary<string, string> _variants;

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="key">Key.</param>
        public string Value(string key)
        {
            if (_variants == null)
            {
                return string.Empty;
            }

            string value;
            // A missing key, or a key that maps to null, both come back as an empty string, so
            // callers cannot tell them apart.
            _variants.TryGetValue(key, out value);
            return value ?? string.Empty;
        }

        /// <summary>
        /// Set the specified variants.
        /// </summary>
        /// <param name="variants">Variants.</param>
        public void Set(IDictionary<string, string> variants)
        {
            // Stores the caller's dictionary reference, so later changes the caller makes to it
            // show up here.
            _variants = variants;
        }
    }
}
