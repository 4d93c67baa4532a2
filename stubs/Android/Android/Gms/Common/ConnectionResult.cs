// Stand-in for Google Play services' ConnectionResult.
namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;

        public ConnectionResult(int errorCode)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }

        public bool IsSuccess
        {
            get { return ErrorCode == Success; }
        }
    }
}
