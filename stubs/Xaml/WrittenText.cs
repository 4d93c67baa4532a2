// Stand-in support: what the program writes to standard output and error while the launcher command loop runs, kept for
// the loop's `until` command (each write still goes to where it went before).
using System.IO;
using System.Text;

namespace StandIn.Xaml
{
    public sealed class WrittenText
    {
        private readonly StringBuilder _text = new StringBuilder();

        /// <summary>A writer that writes to <paramref name="inner"/> and keeps the text here.</summary>
        public TextWriter Tee(TextWriter inner) => TextWriter.Synchronized(new TeeWriter(inner, this));

        public bool Contains(string text)
        {
            lock (_text) return _text.ToString().Contains(text);
        }

        private void Keep(string text)
        {
            lock (_text) _text.Append(text);
        }

        private sealed class TeeWriter : TextWriter
        {
            private readonly TextWriter _inner;
            private readonly WrittenText _kept;

            public TeeWriter(TextWriter inner, WrittenText kept)
            {
                _inner = inner;
                _kept = kept;
            }

            public override Encoding Encoding => _inner.Encoding;

            public override void Write(char value)
            {
                _inner.Write(value);
                _kept.Keep(value.ToString());
            }

            public override void Write(string value)
            {
                _inner.Write(value);
                _kept.Keep(value);
            }

            public override void WriteLine(string value)
            {
                _inner.WriteLine(value);
                _kept.Keep(value + "\n");
            }

            public override void Flush() => _inner.Flush();
        }
    }
}
