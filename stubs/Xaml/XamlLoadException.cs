// Stand-in support: error raised by the host-neutral XAML reader (names the file and line).
using System;

namespace StandIn.Xaml
{
    public class XamlLoadException : Exception
    {
        public XamlLoadException(string message, Exception inner = null) : base(message, inner) { }
    }
}
