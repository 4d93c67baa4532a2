namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    /// <summary>
    /// Extern action details clicking for external action like PMS
    /// </summary>
    public class ExternAction
    {
        public string Label { get; set; }

        public ExternActionTypeVal ExternActionType { get; set; }

        public string ExternActionValue { get; set; }

        /// <summary>
        /// Kind of external action; NoExternActionType is the first member and so the value zero.
        /// </summary>
        public enum ExternActionTypeVal
        {
            NoExternActionType,
            ProjectMyScreenLaunch,
            DedicatedAppLaunch,
        }
    }
}
