namespace Nokia.DeviceHub.Models.Implementation
{
    // This rule returns true if the input capability's value for Key
    // contains one of the string values of this rule, ignoring case.
    // Example: a rule with Key "connection-type" and value "bluetooth" will match
    // a capability having key-value pair ("connection-type", "bluetooth").
    public class ContainsRule : Rule
    {
        /// <summary>
        /// Substring match ignoring case, so "BLUETOOTH" also matches a value of "bluetooth-le"; an
        /// empty value in Values matches any present key.
        /// </summary>
        public override bool Matches(ICapability capa)
        {
            if (capa.Properties.ContainsKey(Key))
            {
                foreach (var value in Values)
                {
                    if (capa.Properties[Key].ToLower().Contains(value.ToLower()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
