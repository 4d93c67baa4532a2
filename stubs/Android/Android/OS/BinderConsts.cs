// Stand-in for Xamarin.Android's Android.OS.BinderConsts (IBinder's constants).
namespace Android.OS
{
    public static class BinderConsts
    {
        public const int FirstCallTransaction = 1;
        public const int LastCallTransaction = 16777215;
        public const int InterfaceTransaction = 1598968902;
        public const int PingTransaction = 1599098439;
    }
}
