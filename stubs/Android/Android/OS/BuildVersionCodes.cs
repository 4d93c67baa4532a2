// Stand-in for Xamarin.Android's Android.OS.BuildVersionCodes.
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Base = 1,
        Honeycomb = 11,
        IceCreamSandwich = 14,
        IceCreamSandwichMr1 = 15,
        JellyBean = 16,
        JellyBeanMr1 = 17,
        JellyBeanMr2 = 18,
        Kitkat = 19,
        KitkatWatch = 20,
        Lollipop = 21,
        LollipopMr1 = 22,
        M = 23,
    }
}
