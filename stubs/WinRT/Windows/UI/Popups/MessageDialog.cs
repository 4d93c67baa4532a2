// Stand-in for Windows.UI.Popups.MessageDialog (Windows Runtime): a shown dialog waits, listed by the
// launcher's `show`, until the user taps one of its commands (or `back` picks the cancel command).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.UI.Popups
{
    public sealed class MessageDialog
    {
        private static readonly List<MessageDialog> open = new List<MessageDialog>();
        private TaskCompletionSource<IUICommand> chosen;

        public MessageDialog(string content)
            : this(content, string.Empty)
        {
        }

        public MessageDialog(string content, string title)
        {
            this.Content = content;
            this.Title = title;
            this.Commands = new List<IUICommand>();
        }

        public string Content { get; set; }

        public string Title { get; set; }

        public IList<IUICommand> Commands { get; private set; }

        public uint DefaultCommandIndex { get; set; }

        public uint CancelCommandIndex { get; set; } = uint.MaxValue;

        /// <summary>Host hook: the dialogs shown and not yet answered, oldest first.</summary>
        public static IReadOnlyList<MessageDialog> Open
        {
            get
            {
                lock (open)
                {
                    return open.ToArray();
                }
            }
        }

        public IAsyncOperation<IUICommand> ShowAsync()
        {
            if (this.Commands.Count == 0)
            {
                // Windows gives a dialog without commands a Close button.
                this.Commands.Add(new UICommand("Close"));
            }

            this.chosen = new TaskCompletionSource<IUICommand>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (open)
            {
                open.Add(this);
            }

            Console.Error.WriteLine("[dialog] " + (string.IsNullOrEmpty(this.Title) ? string.Empty : this.Title + ": ") + this.Content);
            var task = this.chosen.Task;
            return AsyncInfo.Run(token => task);
        }

        /// <summary>Host hook: the user picks a command (its handler runs, then ShowAsync completes with it).</summary>
        public void Choose(IUICommand command)
        {
            lock (open)
            {
                open.Remove(this);
            }

            if (command != null && command.Invoked != null)
            {
                command.Invoked(command);
            }

            this.chosen.TrySetResult(command);
        }

        /// <summary>Host hook: back/escape picks the cancel command (or none).</summary>
        public void Cancel()
        {
            this.Choose(this.CancelCommandIndex < this.Commands.Count ? this.Commands[(int)this.CancelCommandIndex] : null);
        }
    }
}
