// Stand-in for Windows.ApplicationModel.DataTransfer.DataRequestedEventArgs (Windows Runtime).
namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataRequestedEventArgs
    {
        internal DataRequestedEventArgs(DataRequest request)
        {
            this.Request = request;
        }

        public DataRequest Request { get; private set; }
    }
}
