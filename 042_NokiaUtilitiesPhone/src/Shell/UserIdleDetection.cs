namespace Nokia.Utilities.Phone.Shell
{
    using Microsoft.Phone.Shell;

    /// <summary>
    /// IUserIdleDetection over the phone application service's user idle detection mode.
    /// </summary>
    public sealed class UserIdleDetection : IUserIdleDetection
    {
        public bool Enabled
        {
            get
            {
                var service = PhoneApplicationService.Current;
                return service == null || service.UserIdleDetectionMode == IdleDetectionMode.Enabled;
            }

            set
            {
                var service = PhoneApplicationService.Current;
                if (service != null)
                {
                    service.UserIdleDetectionMode = value ? IdleDetectionMode.Enabled : IdleDetectionMode.Disabled;
                }
            }
        }
    }
}
