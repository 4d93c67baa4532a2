// Stand-in for Windows Phone's Microsoft.Phone.Maps.Services.QueryCompletedEventArgs<T>.
using System;
using System.ComponentModel;

namespace Microsoft.Phone.Maps.Services
{
    public sealed class QueryCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        internal QueryCompletedEventArgs(T result, Exception error, bool cancelled) : base(error, cancelled, null)
        {
            Result = result;
        }

        public T Result { get; }
    }
}
