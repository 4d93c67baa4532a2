namespace Nokia.Music.Types
{
    /// <summary>
    /// Starts at Wp = 0 with no unset member, so a default value reads as Wp.
    /// </summary>
    public enum Platform
    {
        Wp = 0,
        Web = 1,
        Xbox = 2,
        Mp = 3,
        Ios = 4,
        Android = 5,
        Nokiax = 6,
        Windows = 7,
        // Members the callers name that this enum lacked, added after the existing ones.
        WP = Wp,
        iOS = Ios,
        WindowsPhone = 8,
        WindowsStore = 9,
        Windows81 = 10,
        Wow = 11,
        Win8 = 12,
        WindowsPhone8 = 13,
        WindowsPhone81 = 14,
        winSL = 15,
        winStore = 16,
        XamarinAndroid = 17,
        AndroidHandset = 18,
        GarvaToAndroidBAP = 19,
        // Members the callers name that this enum lacked, added after the existing ones.
        Background = 20,
    }
}
