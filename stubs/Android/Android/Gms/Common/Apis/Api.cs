// Stand-in for a Google Play services API (the key an API client is built for).
namespace Android.Gms.Common.Apis
{
    public sealed class Api : Java.Lang.Object
    {
        public Api(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
