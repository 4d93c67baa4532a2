// Stand-in for Silverlight's System.Windows.StartupEventArgs.
using System.Collections.Generic;

namespace System.Windows
{
    public sealed class StartupEventArgs : EventArgs
    {
        public IDictionary<string, string> InitParams { get; } = new Dictionary<string, string>();
    }
}
