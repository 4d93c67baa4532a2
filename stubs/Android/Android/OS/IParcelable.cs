// Stand-in for android.os.Parcelable.
using Android.Runtime;

namespace Android.OS
{
    public interface IParcelable : IJavaObject
    {
        int DescribeContents();

        void WriteToParcel(Parcel dest, ParcelableWriteFlags flags);
    }
}
