// Stand-in for java.io.IOException (a .NET IOException, as Xamarin maps it).
namespace Java.IO
{
    public class IOException : System.IO.IOException
    {
        public IOException(string message)
            : base(message)
        {
        }
    }
}
