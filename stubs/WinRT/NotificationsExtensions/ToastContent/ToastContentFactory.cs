// Stand-in for NotificationsExtensions' ToastContentFactory.
namespace NotificationsExtensions.ToastContent
{
    public static class ToastContentFactory
    {
        public static ToastImageAndText02 CreateToastImageAndText02()
        {
            return new ToastImageAndText02();
        }

        public static ToastImageAndText04 CreateToastImageAndText04()
        {
            return new ToastImageAndText04();
        }

        public static ToastText04 CreateToastText04()
        {
            return new ToastText04();
        }
    }
}
