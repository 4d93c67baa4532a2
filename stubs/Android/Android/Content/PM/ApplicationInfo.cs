// Stand-in for android.content.pm.ApplicationInfo.
namespace Android.Content.PM
{
    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public string DataDir { get; set; }

        public ApplicationInfoFlags Flags { get; set; }

        public Android.OS.Bundle MetaData { get; set; } = new Android.OS.Bundle();
    }
}
