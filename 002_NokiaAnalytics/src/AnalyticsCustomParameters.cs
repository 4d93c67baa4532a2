using Nokia.Analytics.Internal.Enums;

namespace Nokia.Analytics
{
    /// <summary>
    /// The part of AnalyticsCustomParameters that only this version of the library uses; the class
    /// itself is built from 022's AnalyticsCustomParameters.cs (see the csproj).
    /// </summary>
    public partial class AnalyticsCustomParameters
    {
        /// <summary>
        /// Copies the client and internal entries of another set into this one, each checked
        /// against the limits as it is added. Later changes to the other set do not reach this one.
        /// </summary>
        internal void AddRange(AnalyticsCustomParameters parameters)
        {
            this.AppendData(parameters.ClientCustomParameterData, CustomParameterType.Client);
            this.AppendData(parameters.InternalCustomParameterData, CustomParameterType.Internal);
        }
    }
}
