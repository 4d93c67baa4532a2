// Stand-in for android.os.Parcelable.Creator.
using Android.Runtime;

namespace Android.OS
{
    public interface IParcelableCreator : IJavaObject
    {
        Java.Lang.Object CreateFromParcel(Parcel source);

        Java.Lang.Object[] NewArray(int size);
    }
}
