// Stand-in for android.content.res.TypedArray: the values of a styleable's attributes on one layout element (the
// styleable's attribute ids are mapped back to names through the Resource class).
using System;
using Android.Util;

namespace Android.Content.Res
{
    public class TypedArray : Java.Lang.Object
    {
        private readonly Resources _resources;
        private readonly IAttributeSet _set;
        private readonly int[] _attrs;

        public TypedArray(Resources resources, IAttributeSet set, int[] attrs)
        {
            _resources = resources;
            _set = set;
            _attrs = attrs ?? new int[0];
        }

        public int Length()
        {
            return _attrs.Length;
        }

        public int IndexCount
        {
            get { return _attrs.Length; }
        }

        public int GetIndex(int at)
        {
            return at;
        }

        private string Raw(int index)
        {
            if (_set == null || index < 0 || index >= _attrs.Length) return null;
            var name = StandIn.Android.AndroidHost.Resources?.NameOf(_attrs[index]);
            if (name == null) return null;
            if (name.StartsWith("android:", StringComparison.Ordinal)) return _set.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, name.Substring(8));
            return _set.GetAttributeValue(null, name);
        }

        public bool HasValue(int index)
        {
            return Raw(index) != null;
        }

        public string GetString(int index)
        {
            return StandIn.Android.LayoutAttributes.ResolveText(Raw(index));
        }

        public Java.Lang.ICharSequence GetText(int index)
        {
            var text = GetString(index);
            return text == null ? null : new Java.Lang.String(text);
        }

        public bool GetBoolean(int index, bool defValue)
        {
            var raw = Raw(index);
            return raw == null ? defValue : raw == "true";
        }

        public int GetInt(int index, int defValue)
        {
            var raw = Raw(index);
            return raw != null && int.TryParse(raw, out var value) ? value : defValue;
        }

        public int GetInteger(int index, int defValue)
        {
            return GetInt(index, defValue);
        }

        public float GetFloat(int index, float defValue)
        {
            var raw = Raw(index);
            return raw != null && float.TryParse(raw, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : defValue;
        }

        public float GetDimension(int index, float defValue)
        {
            var raw = Raw(index);
            return raw == null ? defValue : StandIn.Android.LayoutAttributes.ParseSize(raw, (int)defValue);
        }

        public int GetDimensionPixelSize(int index, int defValue)
        {
            return (int)GetDimension(index, defValue);
        }

        public int GetDimensionPixelOffset(int index, int defValue)
        {
            return (int)GetDimension(index, defValue);
        }

        public int GetLayoutDimension(int index, int defValue)
        {
            return (int)GetDimension(index, defValue);
        }

        public int GetResourceId(int index, int defValue)
        {
            var raw = Raw(index);
            return raw != null && raw.StartsWith("@", StringComparison.Ordinal) ? StandIn.Android.AndroidHost.Resources?.ResolveReference(raw) ?? defValue : defValue;
        }

        public Android.Graphics.Color GetColor(int index, int defValue)
        {
            var raw = Raw(index);
            return new Android.Graphics.Color(raw == null ? defValue : StandIn.Android.ResourceTable.ParseColor(raw));
        }

        public Android.Graphics.Drawables.Drawable GetDrawable(int index)
        {
            int id = GetResourceId(index, 0);
            return id == 0 ? null : new StandIn.Android.ResourceDrawable(id);
        }

        public void Recycle()
        {
        }
    }
}
