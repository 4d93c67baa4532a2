/*
 * Contract that parses a single string into a RuleSet.
 */
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IRuleSetParser
    {
        RuleSet Parse(string value);
    }
}
