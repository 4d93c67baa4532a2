/*
 * Lists what an extension can do when triggered. Unknown comes first, so it is the default value
 * of an unset field.
 */
namespace Nokia.DeviceHub.Service.Implementation
{
    /// <summary>
    /// Action type for an extension
    /// </summary>
    public enum ActionType
    {
        Unknown,

        OpenDeviceSettings,

        OpenApplication,

        SystemAction,

        PreCustomApplication,

        CustomApplication,

        DefaultAction,

        NoneAction,

        LuLuSpecifiedAction,

        LuLuCarUiSpecifiedAction,

        Disabled
    }
}
