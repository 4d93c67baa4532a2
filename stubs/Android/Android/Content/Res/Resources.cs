// Stand-in for android.content.res.Resources over the app's resource table (StandIn.Android.ResourceTable).
using System;
using System.Globalization;
using System.IO;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        private readonly StandIn.Android.ResourceTable _table;
        private static Resources _system;

        public Resources(StandIn.Android.ResourceTable table)
        {
            _table = table ?? new StandIn.Android.ResourceTable(null, null);
        }

        public static Resources System
        {
            get { return _system ?? (_system = new Resources(null)); }
        }

        public DisplayMetrics DisplayMetrics
        {
            get { return new DisplayMetrics(); }
        }

        public Configuration Configuration
        {
            get { return new Configuration(); }
        }

        public string GetString(int id)
        {
            return _table.GetString(id);
        }

        public string GetString(int id, params Java.Lang.Object[] formatArgs)
        {
            return StandIn.Android.JavaFormat.Format(_table.GetString(id), formatArgs);
        }

        public Java.Lang.ICharSequence GetText(int id)
        {
            return new Java.Lang.String(_table.GetString(id));
        }

        public string GetQuantityString(int id, int quantity, params Java.Lang.Object[] formatArgs)
        {
            return StandIn.Android.JavaFormat.Format(_table.GetString(id), formatArgs);
        }

        public string[] GetStringArray(int id)
        {
            return _table.GetStringArray(id);
        }

        public float GetDimension(int id)
        {
            return _table.GetDimension(id);
        }

        public int GetDimensionPixelSize(int id)
        {
            return (int)Math.Round(_table.GetDimension(id));
        }

        public int GetDimensionPixelOffset(int id)
        {
            return (int)_table.GetDimension(id);
        }

        public Android.Graphics.Color GetColor(int id)
        {
            return new Android.Graphics.Color(_table.GetColor(id));
        }

        public Android.Graphics.Color GetColor(int id, Theme theme)
        {
            return GetColor(id);
        }

        public ColorStateList GetColorStateList(int id)
        {
            return ColorStateList.ValueOf(GetColor(id));
        }

        public int GetInteger(int id)
        {
            return _table.GetInteger(id);
        }

        public bool GetBoolean(int id)
        {
            return _table.GetBoolean(id);
        }

        public Drawable GetDrawable(int id)
        {
            return new StandIn.Android.ResourceDrawable(id);
        }

        public Drawable GetDrawable(int id, Theme theme)
        {
            return GetDrawable(id);
        }

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            int slash = name.IndexOf('/');
            string kind = defType, entry = name;
            if (slash >= 0)
            {
                kind = name.Substring(0, slash);
                entry = name.Substring(slash + 1);
                int colon = kind.IndexOf(':');
                if (colon >= 0) kind = kind.Substring(colon + 1);
            }
            if (defPackage == "android") return 0;
            return _table.GetId(kind, entry) ?? 0;
        }

        public string GetResourceEntryName(int resid)
        {
            return _table.NameOf(resid) ?? throw new NotFoundException("Unable to find resource ID #0x" + resid.ToString("x"));
        }

        public string GetResourceName(int resid)
        {
            return StandIn.Android.Manifest.PackageName + ":" + _table.KindOf(resid) + "/" + GetResourceEntryName(resid);
        }

        public string GetResourceTypeName(int resid)
        {
            return _table.KindOf(resid);
        }

        public Stream OpenRawResource(int id)
        {
            var file = _table.FindFile(id);
            if (file == null) throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            return File.OpenRead(file);
        }

        public Theme NewTheme()
        {
            return new Theme();
        }

        public sealed class Theme : Java.Lang.Object
        {
            public TypedArray ObtainStyledAttributes(int[] attrs)
            {
                return new TypedArray(null, null, attrs);
            }

            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
            {
                return false;
            }

            public void ApplyStyle(int resId, bool force)
            {
            }
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException()
            {
            }

            public NotFoundException(string message)
                : base(message)
            {
            }
        }
    }
}
