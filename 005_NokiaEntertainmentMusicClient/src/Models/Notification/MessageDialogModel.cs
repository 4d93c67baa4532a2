/*
 * Shows modal message dialogs built from MessageDialogCommand objects, only while the app is
 * visible and always on the UI thread. ShowAsync checks visibility and dispatches to ShowCore,
 * which turns each command into a UICommand.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Popups;
using Nokia.Music.Features.Platform;
using Nokia.Entertainment.Music.Client.Models.Application;

namespace Nokia.Entertainment.Music.Client.Models.Notification
{
    internal sealed class MessageDialogModel : IMessageDialog
    {
        const uint UnauthorisedAccessHResult = 0x80070005;

        [Inject]
        public IDispatcher Dispatch { private get; set; }

        [Inject]
        public IVisibilityModel VisibilityModel { private get; set; }

        /// <summary>
        /// When the app is not visible, the call completes without showing anything.
        /// </summary>
        public async Task ShowAsync(string content, string title, params MessageDialogCommand[] commands)
        {
            if (VisibilityModel.IsCurrentlyVisible)
            {
                await Dispatch.ToUi(() => ShowCore(content, title, commands));
            }        
        }

        private void ApplyCommand(MessageDialog messageDialog, MessageDialogCommand command)
        {
            var dialogCommand = command.WhenSelected != null ?
                new UICommand(command.Message, x => command.WhenSelected()) :
                new UICommand(command.Message);

            messageDialog.Commands.Add(dialogCommand);
        }

        private void ShowCore(string content, string title, params MessageDialogCommand[] commands)
        {
            var messageDialog = new MessageDialog(content, title);

            foreach (MessageDialogCommand command in commands)
            {
                ApplyCommand(messageDialog, command);
            }

            // A dialog with no commands gets a single Ok button so it can still be dismissed.
            if (commands.Length == 0)
            {
                ApplyCommand(messageDialog, new MessageDialogCommand(MessageDialogCommandType.Ok));
            }

            messageDialog.DefaultCommandIndex = 0;
            // Index 0 is either the first supplied command or the added Ok. When commands are
            // supplied, cancel maps to the second one.
            messageDialog.CancelCommandIndex = commands.Length > 0 ? 1u : 0;

            try
            {
                // Not awaited, so ShowCore returns as soon as the dialog has been requested.
                messageDialog.ShowAsync();
            }
            catch (UnauthorizedAccessException displayLockedModeEx)
            {
                // Only an exception whose HResult equals UnauthorisedAccessHResult is swallowed;
                // any other is rethrown.
                if ((uint)displayLockedModeEx.HResult != UnauthorisedAccessHResult)
                {
                    throw;
                }
            }
        }
    }   
}
