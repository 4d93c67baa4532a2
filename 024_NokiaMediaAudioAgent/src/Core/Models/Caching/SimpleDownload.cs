/*
 * Downloads a web resource to a local file and reports success as a bool. DownloadItem awaits
 * InternalDownloadItem, which turns the request's Begin/End callback pair into a task through a
 * TaskCompletionSource, and the callback hands the response stream to the injected Serialiser to
 * write the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.Models.Caching
{
    public class SimpleDownload : ISimpleDownload
    {
        [Inject]
        public ISerialiser Serialiser { private get; set; }

        /// <summary>
        /// Any failure, including a cancelled request or a Serialiser that was never set, comes out
        /// of the awaited task as an exception and becomes false here; callers get no detail.
        /// </summary>
        public async Task<bool> DownloadItem(Uri webResource, string localPath)
        {
            try
            {
                await InternalDownloadItem(webResource, localPath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private Task InternalDownloadItem(Uri webResource, string localPath)
        {
            var tsc = new TaskCompletionSource<int>();
            var webRequest = (HttpWebRequest) WebRequest.Create(webResource);
            webRequest.AllowAutoRedirect = true;
            webRequest.BeginGetResponse(ar =>
            {
                try
                {
                    using (var response = webRequest.EndGetResponse(ar))
                    {
                        using (Stream responseStream = Nokia.Media.AudioAgent.Core.Extensions.StreamExtensions.SafeStream(response.GetResponseStream(), 4096))
                        {
                            Serialiser.CopyTo(responseStream, localPath);
                        }
                    }

                    tsc.TrySetResult(0);
                }
                catch (WebException ex)
                {
                    // A cancelled request ends the task as cancelled rather than faulted, though
                    // DownloadItem still maps both to false.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        tsc.TrySetCanceled();
                    }
                    else
                    {
                        tsc.TrySetException(ex);
                    }
                }
                catch (Exception ex)
                {
                    tsc.TrySetException(ex);
                }
            }, null);

            return tsc.Task;
        }
    }
}
