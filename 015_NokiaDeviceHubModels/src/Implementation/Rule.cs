/*
 * Key-and-values rule whose base Matches returns false for every capability; ContainsRule
 * overrides it.
 */
using System.Collections.Generic;

namespace Nokia.DeviceHub.Models.Implementation
{
    public class Rule : IRule
    {
        public Rule()
        {
            Values = new List<string>();
        }

        public List<string> Values { get; set; }

        public string Key { get; set; }

        public virtual bool Matches(ICapability capa)
        {
            return false;
        }
    }
}
