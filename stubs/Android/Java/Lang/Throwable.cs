// Stand-in for java.lang.Throwable as bound by Xamarin.Android (a .NET exception).
namespace Java.Lang
{
    public class Throwable : System.Exception
    {
        public Throwable()
        {
        }

        public Throwable(string message)
            : base(message)
        {
        }

        public Throwable(string message, System.Exception inner)
            : base(message, inner)
        {
        }

        public void PrintStackTrace(Java.IO.PrintWriter writer)
        {
            writer.Println(GetType().FullName + ": " + Message);
            writer.Print(StackTrace ?? string.Empty);
        }

        public virtual string LocalizedMessage
        {
            get { return Message; }
        }
    }
}
