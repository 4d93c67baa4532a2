/*
 * Sends the enhanced logs and reports the result in a dialog. The semaphore is tried with a zero
 * timeout, so a call made while a send is running returns at once without a dialog. Any exception
 * while resolving or sending shows the failure dialog with the exception message. The lock is
 * released in finally only if this call actually took it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using GarvaTo.Features;
using GarvaTo.Features.Diagnostics;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Strings;

namespace GarvaTo.ViewModels
{
    public static class Diagnostic
    {
        private static readonly SemaphoreSlim SenderLock = new SemaphoreSlim(1);

        public static async Task SendLogs()
        {
            var lockTaken = false;
            try
            {
                lockTaken = await SenderLock.WaitAsync(0);
                if (lockTaken)
                {
                    await Mvx.Resolve<IEnhancedLoggingLogSender>().SendLogsAsync();
                    Mvx.Resolve<IMessageBoxDisplayer>().ShowDialog(new MessageBoxInfo
                    {
                        MessageTitle = Translation.C_SendLogsTitle,
                        MessageBody = new[] { Translation.C_SendLogsSuccessBody },
                        PositiveButtonLabel = Translation.C_OkButton
                    });                    
                }
            }
            catch (Exception exception)
            {
                Mvx.Resolve<IMessageBoxDisplayer>().ShowDialog(new MessageBoxInfo
                {
                    MessageTitle = Translation.C_SendLogsTitle,
                    MessageBody = new[] { Translation.C_SendLogsFailedBody, null, exception.Message },
                    PositiveButtonLabel = Translation.C_OkButton
                });                
            }
            finally
            {
                if (lockTaken && SenderLock != null)
                {
                    SenderLock.Release();
                }
            }
        }
    }
}
