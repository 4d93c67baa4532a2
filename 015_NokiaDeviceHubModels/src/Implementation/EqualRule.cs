/*
 * EqualsRule matches a capability whose property under Key equals any entry in Values, ignoring
 * case via ToLower: Values ["NFC"] matches "nfc". A missing key never matches, so NotEqualsRule,
 * which negates it, matches capabilities lacking the key.
 */
using System;

namespace Nokia.DeviceHub.Models.Implementation
{
    public class EqualsRule : Rule
    {
        public override bool Matches(ICapability capa)
        {
            if (capa.Properties.ContainsKey(Key))
            {
                foreach (var s in Values)
                {
                    if (capa.Properties[Key].ToLower() == s.ToLower())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public class NotEqualsRule : EqualsRule
    {
        public override bool Matches(ICapability capa)
        {
            return !base.Matches(capa);
        }
    }
}
