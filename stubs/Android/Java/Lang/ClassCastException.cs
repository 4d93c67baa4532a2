// Stand-in for java.lang.ClassCastException.
namespace Java.Lang
{
    public class ClassCastException : RuntimeException
    {
        public ClassCastException(string message)
            : base(message)
        {
        }
    }
}
