// Stand-in for Windows.ApplicationModel.DataTransfer.TargetApplicationChosenEventArgs (Windows Runtime).
namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class TargetApplicationChosenEventArgs
    {
        internal TargetApplicationChosenEventArgs(string applicationName)
        {
            this.ApplicationName = applicationName;
        }

        public string ApplicationName { get; private set; }
    }
}
