/*
 * Widget action kinds: Update is 0, Delete 1, Clear 2.
 */
namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public enum WidgetActionType
    {
        Update = 0,
        Delete,
        Clear,
    }
}
