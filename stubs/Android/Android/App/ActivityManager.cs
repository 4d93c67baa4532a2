// Stand-in for android.app.ActivityManager.
using System.Collections.Generic;

namespace Android.App
{
    public class ActivityManager : Java.Lang.Object
    {
        public int MemoryClass
        {
            get { return 256; }
        }

        public bool IsLowRamDevice
        {
            get { return false; }
        }

        public IList<RunningAppProcessInfo> RunningAppProcesses
        {
            get { return new List<RunningAppProcessInfo> { new RunningAppProcessInfo { ProcessName = StandIn.Android.Manifest.PackageName, Pid = Android.OS.Process.MyPid() } }; }
        }

        public class RunningAppProcessInfo : Java.Lang.Object
        {
            public string ProcessName { get; set; }

            public int Pid { get; set; }
        }

        public class TaskDescription : Java.Lang.Object
        {
            public TaskDescription(string label, Android.Graphics.Bitmap icon, int colorPrimary)
            {
                Label = label;
            }

            public string Label { get; private set; }
        }
    }
}
