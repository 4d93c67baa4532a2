/*
 * Matches exactly the capabilities that ContainsRule rejects, by negating its result.
 */
namespace Nokia.DeviceHub.Models.Implementation
{
    public class NotContainsRule : ContainsRule
    {
        public override bool Matches(ICapability capa)
        {
            return !base.Matches(capa);
        }
    }
}
