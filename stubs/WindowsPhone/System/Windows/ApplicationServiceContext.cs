// Stand-in for Silverlight's System.Windows.ApplicationServiceContext.
using System.Collections.Generic;

namespace System.Windows
{
    public class ApplicationServiceContext
    {
        internal ApplicationServiceContext()
        {
        }

        public Dictionary<string, string> ApplicationInitParams { get; } = new Dictionary<string, string>();
    }
}
