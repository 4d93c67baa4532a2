using Android.OS;
using Java.Interop;

namespace GarvaTo.Droid.BackgroundAudio
{
    public class ParcelableData : Java.Lang.Object, IParcelable
    {
        private readonly string _data;

        public string Data
        {
            get
            {
                return _data;
            }
        }

        public ParcelableData(string data)
        {
            _data = data;
        }

        /// <summary>
        /// Android finds the creator through a static CREATOR field. ExportField produces that
        /// field from this method.
        /// </summary>
        [ExportField("CREATOR")]
        public static ParcelableCreator InitializeCreator()
        {
            return new ParcelableCreator();
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            // This is the only field that gets written. If a field is added here, it must also be
            // read back in ParcelableCreator.CreateFromParcel.
            dest.WriteString(this._data);
        }
    }
}
