// Stand-in for android.content.ComponentName.
using System;

namespace Android.Content
{
    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string package, string className)
        {
            PackageName = package;
            ClassName = className;
        }

        public ComponentName(Context context, string className)
            : this(context.PackageName, className)
        {
        }

        public ComponentName(Context context, Java.Lang.Class cls)
            : this(context.PackageName, cls.Name)
        {
        }

        public ComponentName(Context context, Type type)
            : this(context.PackageName, StandIn.Android.Manifest.JavaNameOf(type))
        {
        }

        public string PackageName { get; private set; }

        public string ClassName { get; private set; }

        public string ShortClassName
        {
            get { return ClassName.StartsWith(PackageName + ".", StringComparison.Ordinal) ? ClassName.Substring(PackageName.Length) : ClassName; }
        }

        public string FlattenToString()
        {
            return PackageName + "/" + ClassName;
        }

        public override string ToString()
        {
            return "ComponentInfo{" + FlattenToString() + "}";
        }

        public override bool Equals(object obj)
        {
            return obj is ComponentName other && other.PackageName == PackageName && other.ClassName == ClassName;
        }

        public override int GetHashCode()
        {
            return (PackageName + "/" + ClassName).GetHashCode();
        }
    }
}
