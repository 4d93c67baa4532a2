// Stand-in for java.io.StringWriter (collects text in a .NET StringWriter).
namespace Java.IO
{
    public class StringWriter : Java.Lang.Object
    {
        private readonly System.Text.StringBuilder _text = new System.Text.StringBuilder();

        internal void Append(string value)
        {
            _text.Append(value);
        }

        public override string ToString()
        {
            return _text.ToString();
        }
    }
}
