// Stand-in for android.content.pm.ActivityInfo.
namespace Android.Content.PM
{
    public class ActivityInfo : Java.Lang.Object
    {
        public string Name { get; set; }

        public string PackageName { get; set; }
    
        public ApplicationInfo ApplicationInfo { get { return new ApplicationInfo { PackageName = PackageName }; } }
    }
}
