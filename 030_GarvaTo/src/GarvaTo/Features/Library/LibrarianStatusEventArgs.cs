/*
 * Status event arguments that also carry the library item, such as an album or song, whose
 * download status was computed.
 */
namespace GarvaTo.Features.Library
{
    using GarvaTo.Features.Download;

    public class LibrarianStatusEventArgs<T> : StatusEventArgs
    {
        public T Item { get; private set; }

        public LibrarianStatusEventArgs(T item, DownloadStatus status)
            : base(status)
        {
            this.Item = item;
        }
    }
}
