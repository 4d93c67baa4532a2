// Stand-in for Windows.Storage.FileProperties.BasicProperties (Windows Runtime).
using System;

namespace Windows.Storage.FileProperties
{
    public sealed class BasicProperties
    {
        internal BasicProperties(ulong size, DateTimeOffset dateModified, DateTimeOffset itemDate)
        {
            this.Size = size;
            this.DateModified = dateModified;
            this.ItemDate = itemDate;
        }

        public ulong Size { get; private set; }

        public DateTimeOffset DateModified { get; private set; }

        public DateTimeOffset ItemDate { get; private set; }
    }
}
