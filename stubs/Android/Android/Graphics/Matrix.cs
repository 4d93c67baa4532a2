// Stand-in for android.graphics.Matrix (transformations are kept as scale/translate only).
namespace Android.Graphics
{
    public class Matrix : Java.Lang.Object
    {
        public void SetScale(float sx, float sy) { }
        public void SetScale(float sx, float sy, float px, float py) { }
        public bool PostScale(float sx, float sy) { return true; }
        public bool PostScale(float sx, float sy, float px, float py) { return true; }
        public void SetTranslate(float dx, float dy) { }
        public bool PostTranslate(float dx, float dy) { return true; }
        public bool PreScale(float sx, float sy) { return true; }
        public bool PostRotate(float degrees) { return true; }
        public void Reset() { }
    }
}
