// Stand-in for android.app.DownloadManager: downloads run on worker threads with System.Net.Http into the requested
// file; their rows (status, reason, bytes) answer queries; completion broadcasts ACTION_DOWNLOAD_COMPLETE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Database;

namespace Android.App
{
    [StandIn.Android.SystemService(Context.DownloadService)]
    public class DownloadManager : Java.Lang.Object
    {
        public const string ActionDownloadComplete = "android.intent.action.DOWNLOAD_COMPLETE";
        public const string ActionNotificationClicked = "android.intent.action.DOWNLOAD_NOTIFICATION_CLICKED";
        public const string ExtraDownloadId = "extra_download_id";
        public const string ColumnId = "_id";
        public const string ColumnStatus = "status";
        public const string ColumnReason = "reason";
        public const string ColumnBytesSoFar = "bytes_so_far";
        public const string ColumnTotalSizeBytes = "total_size";
        public const string ColumnTotalSize = ColumnTotalSizeBytes;
        public const string ColumnLocalUri = "local_uri";
        public const string ColumnUri = "uri";
        public const string ColumnTitle = "title";

        private static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        private readonly Dictionary<long, Row> _rows = new Dictionary<long, Row>();
        private long _nextId;

        private sealed class Row
        {
            public long Id;
            public string Uri;
            public string Destination;
            public string Title;
            public DownloadStatus Status = DownloadStatus.Pending;
            public int Reason;
            public long BytesSoFar;
            public long Total = -1;
            public CancellationTokenSource Cancel = new CancellationTokenSource();
        }

        public long Enqueue(Request request)
        {
            var row = new Row { Uri = request.Uri.ToString(), Destination = request.Destination, Title = request.Title };
            lock (_rows)
            {
                row.Id = ++_nextId;
                _rows[row.Id] = row;
            }
            StandIn.Android.BackgroundWork.Enter();
            Task.Run(() => RunAsync(row)).ContinueWith(_ => StandIn.Android.BackgroundWork.Exit());
            return row.Id;
        }

        private async Task RunAsync(Row row)
        {
            try
            {
                if (!StandIn.Android.Network.IsConnected)
                {
                    row.Status = DownloadStatus.Paused;
                    row.Reason = (int)DownloadPausedReason.WaitingForNetwork;
                    return;
                }
                row.Status = DownloadStatus.Running;
                using (var response = await Http.GetAsync(row.Uri, HttpCompletionOption.ResponseHeadersRead, row.Cancel.Token).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        row.Status = DownloadStatus.Failed;
                        row.Reason = (int)response.StatusCode;
                        return;
                    }
                    row.Total = response.Content.Headers.ContentLength ?? -1;
                    var destination = row.Destination ?? Path.Combine(StandIn.Android.AndroidHost.ExternalStoragePath, "Download", "download-" + row.Id);
                    Directory.CreateDirectory(Path.GetDirectoryName(destination));
                    row.Destination = destination;
                    using (var input = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (var output = File.Create(destination))
                    {
                        var buffer = new byte[81920];
                        int read;
                        while ((read = await input.ReadAsync(buffer, 0, buffer.Length, row.Cancel.Token).ConfigureAwait(false)) > 0)
                        {
                            await output.WriteAsync(buffer, 0, read, row.Cancel.Token).ConfigureAwait(false);
                            row.BytesSoFar += read;
                        }
                    }
                    if (row.Total < 0) row.Total = row.BytesSoFar;
                    row.Status = DownloadStatus.Successful;
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (IOException)
            {
                row.Status = DownloadStatus.Failed;
                row.Reason = (int)DownloadError.FileError;
            }
            catch (HttpRequestException)
            {
                row.Status = DownloadStatus.Failed;
                row.Reason = (int)DownloadError.HttpDataError;
            }
            var host = StandIn.Android.AndroidHost.Current;
            var intent = new Intent(ActionDownloadComplete);
            intent.PutExtra(ExtraDownloadId, row.Id);
            host.SendBroadcast(host.Application, intent);
        }

        public int Remove(params long[] ids)
        {
            int removed = 0;
            lock (_rows)
            {
                foreach (var id in ids)
                {
                    if (!_rows.TryGetValue(id, out var row)) continue;
                    row.Cancel.Cancel();
                    _rows.Remove(id);
                    if (row.Status != DownloadStatus.Successful && row.Destination != null && File.Exists(row.Destination)) File.Delete(row.Destination);
                    removed++;
                }
            }
            return removed;
        }

        public ICursor InvokeQuery(Query query)
        {
            var cursor = new MatrixCursor(new[] { ColumnId, ColumnStatus, ColumnReason, ColumnBytesSoFar, ColumnTotalSizeBytes, ColumnLocalUri, ColumnUri, ColumnTitle });
            lock (_rows)
            {
                foreach (var row in _rows.Values.OrderBy(r => r.Id))
                {
                    if (query.Ids != null && !query.Ids.Contains(row.Id)) continue;
                    if (query.StatusFlags != 0 && (query.StatusFlags & row.Status) == 0) continue;
                    cursor.AddRow(new object[] { row.Id, (int)row.Status, row.Reason, row.BytesSoFar, row.Total, row.Destination == null ? null : "file://" + row.Destination, row.Uri, row.Title });
                }
            }
            return cursor;
        }

        public class Request : Java.Lang.Object
        {
            public Request(Android.Net.Uri uri)
            {
                Uri = uri;
            }

            public Android.Net.Uri Uri { get; private set; }

            internal string Destination { get; private set; }

            internal string Title { get; private set; }

            public Request SetDestinationUri(Android.Net.Uri uri)
            {
                Destination = uri?.Path;
                return this;
            }

            public Request SetDestinationInExternalFilesDir(Context context, string dirType, string subPath)
            {
                Destination = Path.Combine(context.GetExternalFilesDir(dirType).Path, subPath);
                return this;
            }

            public Request SetTitle(string title) { Title = title; return this; }
            public Request SetDescription(string description) { return this; }
            public Request SetAllowedOverRoaming(bool allowed) { return this; }
            public Request SetAllowedOverMetered(bool allow) { return this; }
            public Request SetAllowedNetworkTypes(DownloadNetwork flags) { return this; }
            public Request SetNotificationVisibility(DownloadVisibility visibility) { return this; }
            public Request SetVisibleInDownloadsUi(bool isVisible) { return this; }
            public Request SetShowRunningNotification(bool show) { return this; }
            public Request AddRequestHeader(string header, string value) { return this; }
            public Request SetMimeType(string mimeType) { return this; }
        }

        public class Query : Java.Lang.Object
        {
            internal long[] Ids { get; private set; }

            internal DownloadStatus StatusFlags { get; private set; }

            public Query SetFilterById(params long[] ids)
            {
                Ids = ids;
                return this;
            }

            public Query SetFilterByStatus(DownloadStatus flags)
            {
                StatusFlags = flags;
                return this;
            }
        }
    }
}
