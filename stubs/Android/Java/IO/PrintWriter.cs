// Stand-in for java.io.PrintWriter over a StringWriter.
using System;

namespace Java.IO
{
    public class PrintWriter : Java.Lang.Object
    {
        private readonly StringWriter _writer;

        public PrintWriter(StringWriter writer)
        {
            _writer = writer;
        }

        public void Print(string value)
        {
            _writer.Append(value);
        }

        public void Println(string value)
        {
            _writer.Append(value + "\n");
        }

        public void Flush()
        {
        }

        public void Close()
        {
        }
    }
}
