// Stand-in for Android.Resource (the framework's own resource ids).
namespace Android
{
    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int SelectableItemBackground = 16843534;
        }

        public sealed class Dimension
        {
            public const int NotificationLargeIconWidth = 17104901;
            public const int NotificationLargeIconHeight = 17104902;
        }

        public sealed class Id
        {
            public const int Content = 16908290;
            public const int Home = 16908332;
            public const int Message = 16908299;
        }
    }
}
