namespace Nokia.DeviceHub.Models
{
    /// <summary>
    /// Rule describes the match criteria for matching capabilities.
    /// </summary>
    public interface IRule
    {
        /// <summary>
        /// Determines whether a rule matches to the capability.
        /// </summary>
        /// <param name="capa">Capa to match</param>
        /// <returns>True if the rule matches</returns>
        bool Matches(ICapability capa);
    }
}
