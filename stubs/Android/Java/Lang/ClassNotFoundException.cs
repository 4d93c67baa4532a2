// Stand-in for java.lang.ClassNotFoundException.
namespace Java.Lang
{
    public class ClassNotFoundException : Exception
    {
        public ClassNotFoundException(string message)
            : base(message)
        {
        }
    }
}
