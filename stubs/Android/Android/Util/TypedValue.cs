// Stand-in for android.util.TypedValue.
namespace Android.Util
{
    public class TypedValue : Java.Lang.Object
    {
        public int Data { get; set; }

        public int ResourceId { get; set; }

        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip:
                case ComplexUnitType.Sp:
                    return value * metrics.Density;
                case ComplexUnitType.Pt:
                    return value * metrics.Xdpi / 72f;
                default:
                    return value;
            }
        }

        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics)
        {
            return data;
        }
    }
}
