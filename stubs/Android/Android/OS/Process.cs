// Stand-in for android.os.Process.
namespace Android.OS
{
    public static class Process
    {
        public static int MyPid()
        {
            return System.Environment.ProcessId;
        }

        public static int MyUid()
        {
            return 10000;
        }

        public static void KillProcess(int pid)
        {
            StandIn.Android.AndroidHost.Current?.Kill();
        }
    }
}
