// Stand-in for java.io.FileNotFoundException (a .NET FileNotFoundException, as Xamarin maps it).
namespace Java.IO
{
    public class FileNotFoundException : System.IO.FileNotFoundException
    {
        public FileNotFoundException(string message)
            : base(message)
        {
        }
    }
}
