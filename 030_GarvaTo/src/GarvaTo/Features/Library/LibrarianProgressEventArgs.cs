/*
 * Progress event arguments that also carry the library item, such as an album or song, that the
 * progress belongs to.
 */
namespace GarvaTo.Features.Library
{
    using GarvaTo.Features.Download;

    public class LibrarianProgressEventArgs<T> : ProgressEventArgs
    {
        public T Item { get; private set; }

        public LibrarianProgressEventArgs(T item, double progress)
            : base(progress)
        {
            this.Item = item;
        }
    }
}
