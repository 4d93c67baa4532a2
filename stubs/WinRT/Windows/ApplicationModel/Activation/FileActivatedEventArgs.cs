// Stand-in for Windows.ApplicationModel.Activation.FileActivatedEventArgs (Windows Runtime).
using System.Collections.Generic;
using Windows.Storage;

namespace Windows.ApplicationModel.Activation
{
    public sealed class FileActivatedEventArgs : ActivatedEventArgsBase
    {
        /// <summary>Host hook: the app opened with files.</summary>
        public FileActivatedEventArgs(IReadOnlyList<IStorageItem> files, string verb, ApplicationExecutionState previousExecutionState, SplashScreen splashScreen)
            : base(ActivationKind.File, previousExecutionState, splashScreen)
        {
            this.Files = files;
            this.Verb = verb ?? "open";
        }

        public IReadOnlyList<IStorageItem> Files { get; private set; }

        public string Verb { get; private set; }
    }
}
