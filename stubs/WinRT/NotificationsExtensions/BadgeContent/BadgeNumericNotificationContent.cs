// Stand-in for NotificationsExtensions' BadgeNumericNotificationContent. The project imports the
// badge content namespace but only clears the badge; this type gives the namespace a member.
namespace NotificationsExtensions.BadgeContent
{
    public sealed class BadgeNumericNotificationContent
    {
        public uint Number { get; set; }
    }
}
