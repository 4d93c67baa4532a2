// Stand-in for java.lang.ClassLoader (only passed along).
namespace Java.Lang
{
    public class ClassLoader : Object
    {
    }
}
