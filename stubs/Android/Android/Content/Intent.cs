// Stand-in for android.content.Intent.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionAirplaneModeChanged = "android.intent.action.AIRPLANE_MODE";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSearch = "android.intent.action.SEARCH";
        public const string ActionMediaButton = "android.intent.action.MEDIA_BUTTON";
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionHeadsetPlug = "android.intent.action.HEADSET_PLUG";
        public const string ActionScreenOn = "android.intent.action.SCREEN_ON";
        public const string ActionScreenOff = "android.intent.action.SCREEN_OFF";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionPackageReplaced = "android.intent.action.PACKAGE_REPLACED";
        public const string ActionMyPackageReplaced = "android.intent.action.MY_PACKAGE_REPLACED";
        public const string ActionLocaleChanged = "android.intent.action.LOCALE_CHANGED";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryHome = "android.intent.category.HOME";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraKeyEvent = "android.intent.extra.KEY_EVENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        private Bundle _extras;
        private readonly List<string> _categories = new List<string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context context, Type type)
        {
            Component = new ComponentName(context != null ? context.PackageName : StandIn.Android.AndroidHost.PackageName, StandIn.Android.Manifest.JavaNameOf(type));
        }

        public Intent(Context context, Java.Lang.Class cls)
        {
            Component = new ComponentName(context != null ? context.PackageName : StandIn.Android.AndroidHost.PackageName, cls.Name);
        }

        public Intent(Intent other)
        {
            Action = other.Action;
            Data = other.Data;
            Type = other.Type;
            Component = other.Component;
            Flags = other.Flags;
            Package = other.Package;
            _categories.AddRange(other._categories);
            if (other._extras != null) _extras = new Bundle(other._extras);
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string DataString
        {
            get { return Data?.ToString(); }
        }

        public string Type { get; set; }

        public string Package { get; set; }

        public ComponentName Component { get; set; }

        public ActivityFlags Flags { get; set; }

        public ICollection<string> Categories
        {
            get { return _categories; }
        }

        public Bundle Extras
        {
            get { return _extras == null ? null : new Bundle(_extras); }
        }

        private Bundle ExtrasForWrite
        {
            get { return _extras ?? (_extras = new Bundle()); }
        }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetPackage(string package) { Package = package; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { if (!_categories.Contains(category)) _categories.Add(category); return this; }
        public bool HasCategory(string category) { return _categories.Contains(category); }
        public Intent SetComponent(ComponentName component) { Component = component; return this; }

        public Intent SetClass(Context context, Type type)
        {
            Component = new ComponentName(context.PackageName, StandIn.Android.Manifest.JavaNameOf(type));
            return this;
        }

        public Intent SetClass(Context context, Java.Lang.Class cls)
        {
            Component = new ComponentName(context.PackageName, cls.Name);
            return this;
        }

        public Intent SetClassName(Context context, string className)
        {
            Component = new ComponentName(context.PackageName, className);
            return this;
        }

        public Intent SetClassName(string packageName, string className)
        {
            Component = new ComponentName(packageName, className);
            return this;
        }

        public Intent PutExtra(string name, string value) { ExtrasForWrite.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { ExtrasForWrite.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { ExtrasForWrite.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { ExtrasForWrite.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, double value) { ExtrasForWrite.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, float value) { ExtrasForWrite.PutFloat(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { ExtrasForWrite.PutBundle(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { ExtrasForWrite.PutParcelable(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { ExtrasForWrite.PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, int[] value) { ExtrasForWrite.PutIntArray(name, value); return this; }
        public Intent PutExtra(string name, Java.IO.ISerializable value) { ExtrasForWrite.PutSerializable(name, value); return this; }
        public Intent PutExtras(Bundle extras) { ExtrasForWrite.PutAll(extras); return this; }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { ExtrasForWrite.PutStringArrayList(name, value); return this; }
        public void RemoveExtra(string name) { _extras?.Remove(name); }
        public bool HasExtra(string name) { return _extras != null && _extras.ContainsKey(name); }

        public string GetStringExtra(string name) { return _extras?.GetString(name); }
        public int GetIntExtra(string name, int defaultValue) { return _extras == null ? defaultValue : _extras.GetInt(name, defaultValue); }
        public long GetLongExtra(string name, long defaultValue) { return _extras == null ? defaultValue : _extras.GetLong(name, defaultValue); }
        public bool GetBooleanExtra(string name, bool defaultValue) { return _extras == null ? defaultValue : _extras.GetBoolean(name, defaultValue); }
        public double GetDoubleExtra(string name, double defaultValue) { return _extras != null && _extras.ContainsKey(name) ? _extras.GetDouble(name) : defaultValue; }
        public Bundle GetBundleExtra(string name) { return _extras?.GetBundle(name); }
        public string[] GetStringArrayExtra(string name) { return _extras?.GetStringArray(name); }
        public int[] GetIntArrayExtra(string name) { return _extras?.GetIntArray(name); }
        public IList<string> GetStringArrayListExtra(string name) { return _extras?.GetStringArrayList(name); }
        public Java.Lang.Object GetParcelableExtra(string name) { return _extras?.GetParcelable(name); }
        public Java.IO.ISerializable GetSerializableExtra(string name) { return _extras?.GetSerializable(name); }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent("android.intent.action.CHOOSER");
            chooser.PutExtra("android.intent.extra.INTENT", target);
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title)
        {
            return CreateChooser(target, title?.ToString());
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            dest.WriteValue(this);
        }

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add("act=" + Action);
            if (_categories.Count > 0) parts.Add("cat=[" + string.Join(",", _categories) + "]");
            if (Data != null) parts.Add("dat=" + Data);
            if (Type != null) parts.Add("typ=" + Type);
            if (Component != null) parts.Add("cmp=" + Component.FlattenToString());
            if (_extras != null && !_extras.IsEmpty) parts.Add("extras=" + _extras);
            return "Intent { " + string.Join(" ", parts) + " }";
        }
    }
}
