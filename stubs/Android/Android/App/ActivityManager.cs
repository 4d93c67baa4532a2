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

        /// <summary>The app's one task: its top and base activities and how many activities it holds.</summary>
        public IList<RunningTaskInfo> GetRunningTasks(int maxNum)
        {
            var activities = StandIn.Android.AndroidHost.Current != null ? StandIn.Android.AndroidHost.Current.Activities : new List<Activity>();
            var task = new RunningTaskInfo { NumActivities = activities.Count };
            if (activities.Count > 0)
            {
                task.TopActivity = activities[activities.Count - 1].ComponentName;
                task.BaseActivity = activities[0].ComponentName;
            }
            return maxNum > 0 ? new List<RunningTaskInfo> { task } : new List<RunningTaskInfo>();
        }

        public class RunningTaskInfo : Java.Lang.Object
        {
            public int NumActivities { get; set; }

            public Android.Content.ComponentName TopActivity { get; set; }

            public Android.Content.ComponentName BaseActivity { get; set; }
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
