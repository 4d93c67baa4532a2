// Stand-in for Square's OkHttp client as bound for Xamarin (only created and disposed by the app).
namespace OkHttp
{
    public class OkHttpClient : Java.Lang.Object
    {
    }
}
