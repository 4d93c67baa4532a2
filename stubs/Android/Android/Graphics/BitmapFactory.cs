// Stand-in for android.graphics.BitmapFactory: decoded bitmaps carry their source, at a fixed size (no image codec).
using System.IO;
using Android.Content.Res;

namespace Android.Graphics
{
    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Resources res, int id)
        {
            var bitmap = Bitmap.CreateBitmap(96, 96, Bitmap.Config.Argb8888);
            bitmap.Source = "@drawable/" + (StandIn.Android.AndroidHost.Resources?.NameOf(id) ?? id.ToString());
            return bitmap;
        }

        public static Bitmap DecodeResource(Resources res, int id, Options opts)
        {
            return DecodeResource(res, id);
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            if (stream == null) return null;
            var bitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
            bitmap.Source = "stream";
            return bitmap;
        }

        public static Bitmap DecodeFile(string pathName)
        {
            if (!File.Exists(pathName)) return null;
            var bitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
            bitmap.Source = pathName;
            return bitmap;
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            if (data == null || length == 0) return null;
            var bitmap = Bitmap.CreateBitmap(300, 300, Bitmap.Config.Argb8888);
            bitmap.Source = "bytes";
            return bitmap;
        }

        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }

            public int InSampleSize { get; set; }

            public int OutWidth { get; set; } = 300;

            public int OutHeight { get; set; } = 300;

            public Bitmap.Config InPreferredConfig { get; set; }
        }
    }
}
