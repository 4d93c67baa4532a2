using Android.OS;
using JavaObject = Java.Lang.Object;

namespace GarvaTo.Droid.BackgroundAudio
{
    public class ParcelableCreator : JavaObject, IParcelableCreator
    {
        /// <summary>
        /// Create a new instance of the Parcelable class, instantiating it from the given Parcel whose data had previously been written by 
        /// Parcelable.writeToParcel().
        /// </summary>
        /// <param name="source">The Parcel to read the object's data from.</param>
        public JavaObject CreateFromParcel(Parcel source)
        {
            // This must read exactly what ParcelableData.WriteToParcel writes, which is a single
            // string, in the same order.
            var data = source.ReadString();
            return new ParcelableData(data);
        }

        /// <summary>
        /// Create a new array of the Parcelable class.
        /// </summary>
        /// <param name="size">Size of the array.</param>
        public JavaObject[] NewArray(int size)
        {
            // The array slots start as null, as Parcelable.Creator expects.
            return new JavaObject[size];
        }
    }
}
