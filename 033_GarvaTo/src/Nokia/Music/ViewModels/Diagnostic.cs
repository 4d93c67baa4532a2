/*
 * Sends the diagnostic logs through the log sender resolved from the Mvx container, then tells the
 * user in a dialog whether the send worked. A single-slot semaphore keeps more than one send from
 * running at once.
 */
namespace Nokia.Music.ViewModels
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Cirrious.CrossCore;
    using Nokia.Music.Features.Diagnostics;
    using Nokia.Music.Features.Errors;
    using Nokia.Music.Features.Types.Dialog;
    using Nokia.Music.Strings;

    /// <summary>
    /// A static class to store diagnostic code.
    /// </summary>
    public static class Diagnostic
    {
        /// <summary>
        /// One slot. Holding it means a send is in progress.
        /// </summary>
        private static readonly SemaphoreSlim SenderLock = new SemaphoreSlim(1);

        /// <summary>
        /// Handles the confirmation and sending of logs.
        /// </summary>
        /// <returns>A <see cref="Task"/>.</returns>
        public static async Task SendLogs()
        {
            // WaitAsync(0) never waits. If another send holds the slot, it returns false and this
            // call returns without sending or showing anything, so repeated requests during a send
            // are dropped.
            if (await SenderLock.WaitAsync(0))
            {
                try
                {
                    await Cirrious.CrossCore.Mvx.Resolve<IEnhancedLoggingLogSender>().SendLogsAsync();

                    IErrorDisplayer errorDisplayer = Cirrious.CrossCore.Mvx.Resolve<IErrorDisplayer>();
                    MessageBoxInfo messageBox = new MessageBoxInfo();
                    messageBox.MessageTitle = Translation.C_SendLogsTitle;
                    messageBox.MessageBody = new string[] { Translation.C_SendLogsSuccessBody };
                    messageBox.PositiveButtonLabel = Translation.C_OkButton;
                    errorDisplayer.ShowDialog(messageBox);
                }
                catch (Exception e)
                {
                    IErrorDisplayer errorDisplayer = Cirrious.CrossCore.Mvx.Resolve<IErrorDisplayer>();
                    MessageBoxInfo messageBox = new MessageBoxInfo();
                    messageBox.MessageTitle = Translation.C_SendLogsTitle;
                    // The exception's message is the last element of the body, so the user sees
                    // why the send failed.
                    messageBox.MessageBody = new string[] { Translation.C_SendLogsFailedBody, null, e.Message };
                    messageBox.PositiveButtonLabel = Translation.C_OkButton;
                    errorDisplayer.ShowDialog(messageBox);
                }
                finally
                {
                    // Released in finally, so the slot is freed for the next call even when
                    // sending fails or showing a dialog throws.
                    SenderLock.Release();
                }
            }
        }
    }
}
