// Stand-in for java.lang.UnsupportedOperationException.
namespace Java.Lang
{
    public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException()
        {
        }

        public UnsupportedOperationException(string message)
            : base(message)
        {
        }
    }
}
