// Stand-in for java.util.logging.Logger: messages go to the .NET trace listeners.
namespace Java.Util.Logging
{
    public class Logger : Java.Lang.Object
    {
        private static readonly Logger Anonymous = new Logger();

        public static Logger AnonymousLogger
        {
            get { return Anonymous; }
        }

        public void Info(string msg)
        {
            System.Diagnostics.Trace.WriteLine("INFO: " + msg);
        }
    }
}
