/*
 * Tracks one downloadable item made of one or more download elements and turns their
 * background-transfer events into a single DownloadState and Progress for listeners. Subscribe
 * attaches private handlers to an element's progress, error and status events and then links the
 * element to its transfer request. Those handlers map transfer statuses and error messages to
 * states and pass them through SetDownloadState. For multi-part downloads, that lets one blocking
 * element hold the overall state until it resumes, finishes or fails. Completed and failed
 * elements also raise TransferDownloadElementCompleted, and UnSubscribe finds an element by its
 * transfer request id and detaches the same handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Phone.BackgroundTransfer;
using Nokia.Utilities;
using Nokia.Utilities.Phone.BackgroundTransfer;
using Nokia.Utilities.Serialisation;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    [DebuggerDisplay("{EntityId} {DownloadState}")]
    public sealed class DownloadParent : IChangeDownload, IDownload
    {
        /// <summary>
        /// Extension of the queue file named by FilenameQueue.
        /// </summary>
        public const string QueueExtension = "queue";
        /// <summary>
        /// 104857600 is 100 × 1024 × 1024; a file over this size that the transfer service rejects
        /// for size waits for external power.
        /// </summary>
        private const long BatteryFilesizeLimit = 104857600;
        /// <summary>
        /// Number of characters read from the start of a finished file when checking it for an HTML
        /// page.
        /// </summary>
        private const int HtmlCheckCharLength = 400;
        /// <summary>
        /// 20971520 is 20 × 1024 × 1024; a rejected file over this size, but not over the battery
        /// limit, waits for Wi-Fi.
        /// </summary>
        private const long ThreeGFilesizeLimit = 20971520;
        private DownloadState _currentDownloadState;
        private float _currentProgress;
        /// <summary>
        /// Backing field for BlockingDownloadElement; AdaptStateForMultiPartDownload decides when
        /// it is set and cleared.
        /// </summary>
        private IDownloadElement _blockingDownloadElement;

        public event FloatDelegate ProgressChanged;

        public event DownloadDelegate StateChanged;

        public event EventHandler<IDownloadElement> TransferDownloadElementCompleted;

        /// <summary>
        /// Starts with an empty element list so callers can add elements or call SetUrl right away.
        /// </summary>
        public DownloadParent()
        {
            DownloadElements = new List<IDownloadElement>();
            IsZuneTransferable = true;
        }

        /// <summary>
        /// Resolved from the dependency kernel on every access rather than held in a field.
        /// </summary>
        private ISerialiser Serialiser 
        {
            get { return DependencyInjection.Kernel_Serialiser.Get(); }
        }

        /// <summary>
        /// Values below 1 throw ArgumentOutOfRangeException before anything is stored in
        /// SerialisedDownloadEngineVersion.
        /// </summary>
        public void SetDownloadEngineVersion(int version)
        {
            if (version < 1)
            {
                throw new ArgumentOutOfRangeException("version");
            }
            SerialisedDownloadEngineVersion = version;
        }

        /// <summary>
        /// Every state set here passes through AdaptStateForMultiPartDownload, so for a multi-part
        /// download the stored state can differ from the one requested; the DownloadState setter
        /// then raises StateChanged only if the value changed.
        /// </summary>
        public void SetDownloadState(DownloadState downloadState, IDownloadElement downloadElement = null)
        {
            DownloadState = AdaptStateForMultiPartDownload(downloadState, downloadElement);
        }

        public void SetFileType(string fileType)
        {
            FileType = fileType;
        }

        /// <summary>
        /// Sums each started element's fraction of bytes received, skipping elements with status
        /// None or no known size, then divides by the count of all elements. Example: two elements,
        /// one at 50 of 100 bytes and one not started, give 0.5 / 2 = 0.25.
        /// </summary>
        public void SetProgress()
        {
            var combinedDownloadProgress =
                DownloadElements
                .Where(x => x.TransferStatus != TransferStatus.None && x.FileSize > 0)
                .Sum(x => x.BytesReceived / (float)x.FileSize);
            Progress = combinedDownloadProgress / DownloadElements.Count();
        }

        /// <summary>
        /// Replaces all existing elements with one Track element that copies this parent's EntityId
        /// at call time, so EntityId must be set first.
        /// </summary>
        public void SetUrl(string url)
        {
            var downloadElements =
                new List<DownloadElement> { new DownloadElement { Url = url, EntityId = EntityId, MediaType = MediaType.Track } };
            SetUrls(downloadElements);
        }

        /// <summary>
        /// Clears before adding, so the list holds exactly the given elements; handlers subscribed
        /// on removed elements are not detached here.
        /// </summary>
        public void SetUrls(IEnumerable<DownloadElement> downloadElements)
        {
            DownloadElements.Clear();
            DownloadElements.AddRange(downloadElements);
        }

        private void OnDownloadElementTransferStatusChange(object sender, EventArgs e)
        {
            var downloadElement = sender as IDownloadElement;
            // Elements already marked Processed are ignored, so their later status events cannot
            // change the parent's state.
            if (downloadElement == null || downloadElement.Processed)
            {
                return;
            }
            SetTransferStatus(downloadElement);
        }

        private void OnDownloadElementTransferError(object sender, Exception e)
        {
            var downloadElement = sender as IDownloadElement;
            // Errors from a sender that is not an IDownloadElement are dropped.
            if (downloadElement == null)
            {
                return;
            }
            SetTransferError(e, downloadElement);
        }

        private void OnDownloadElementProgressChange(object sender, DownloadElementProgressEventArgs e)
        {
            // Progress is recomputed across all elements whenever any one element reports
            // progress.
            SetProgress();
        }

        /// <summary>
        /// Decides which state a multi-part download actually takes; single-part downloads get the
        /// requested state unchanged. Once the parent is Complete, canceled or in an error state it
        /// keeps that state, and while one element blocks, requests from other elements are
        /// ignored.
        /// </summary>
        private DownloadState AdaptStateForMultiPartDownload(DownloadState downloadState, IDownloadElement downloadElement = null)
        {
            if (IsMultiPartDownload)
            {
                if (DownloadState != DownloadState.Complete &&
                    DownloadState != DownloadState.DownloadCanceled &&
                    DownloadState != DownloadState.DownloadError &&
                    DownloadState != DownloadState.DownloadHttpError)
                {
                    if (BlockingDownloadElement != null && BlockingDownloadElement != downloadElement)
                    {
                        // A different element is blocking, so this element's request is dropped
                        // and the current state kept.
                        downloadState = DownloadState;
                    }
                    else
                    {
                        // Elements that already hold a background transfer id; with none, the
                        // Pending case passes Pending through as is.
                        var totalServiceIdsAllocated = DownloadElements.Count(x => x.BackgroundTransferServiceId != null);
                        // States without a case here, such as Downloading or
                        // DownloadHttpNotFoundError, pass through unchanged.
                        switch (downloadState)
                        {
                            // The first element to wait for Wi-Fi or power becomes the blocker,
                            // and its waiting state is shown for the whole download.
                            case DownloadState.DownloadWaitingForWiFi:
                            case DownloadState.DownloadWaitingForExternalPower:
                            case DownloadState.DownloadWaitingForExternalPowerDueToBatterySaverMode:
                                {
                                    if (BlockingDownloadElement == null)
                                    {
                                        BlockingDownloadElement = downloadElement;
                                    }
                                    break;
                                }
                            // A paused element blocks in the same way, holding the parent in
                            // DownloadPaused until that element moves on.
                            case DownloadState.DownloadPaused:
                                {
                                    if (BlockingDownloadElement == null)
                                    {
                                        BlockingDownloadElement = downloadElement;
                                    }
                                    break;
                                }
                            case DownloadState.DownloadPending:
                                {
                                    if (totalServiceIdsAllocated == 0)
                                    {
                                        break;
                                    }
                                    if (BlockingDownloadElement == null)
                                    {
                                        // With no blocker, a pending element counts as the
                                        // download still running, so Downloading is shown rather
                                        // than Pending.
                                        downloadState = DownloadState.Downloading;
                                    }
                                    else if (BlockingDownloadElement == downloadElement)
                                    {
                                        // Since a blocking element has entered the pending mode, we will expect it to be downloading elsewhere.
                                        BlockingDownloadElement = null;
                                        downloadState = DownloadState.Downloading;
                                    }
                                    break;
                                }
                            // A finished element only finishes the parent when no element remains
                            // uncompleted. Example: with three elements, the second completing
                            // leaves 2 of 3 Completed, so Downloading is shown; the third makes 3
                            // of 3 and DownloadFinished passes through.
                            case DownloadState.DownloadFinished:
                                {
                                    if (BlockingDownloadElement == null)
                                    {
                                        if (ElementsRemainForDownload())
                                        {
                                            downloadState = DownloadState.Downloading;
                                        }
                                    }
                                    else if (BlockingDownloadElement == downloadElement)
                                    {
                                        // The blocker itself finished, so the block is lifted
                                        // before the same remaining-elements check.
                                        BlockingDownloadElement = null;
                                        if (ElementsRemainForDownload())
                                        {
                                            downloadState = DownloadState.Downloading;
                                        }
                                    }
                                    break;
                                }
                            case DownloadState.DownloadHttpError:
                            case DownloadState.DownloadError:
                                {
                                    if (BlockingDownloadElement == null)
                                    {
                                        // Both error paths in this class set
                                        // CurrentDownloadElement before calling here. A non-fatal
                                        // failure does not stop the download: the parent shows
                                        // DownloadFinishedButDownloadElementsRemainWithError while
                                        // uncompleted elements remain, otherwise Complete.
                                        if (CurrentDownloadElement != null && !CurrentDownloadElement.FailIsFatal)
                                        {
                                            downloadState = ElementsRemainForDownload()
                                                                ? DownloadState.DownloadFinishedButDownloadElementsRemainWithError
                                                                : DownloadState.Complete;
                                            break;
                                        }
                                        // A fatal failure, or one with no current element, makes
                                        // this element the blocker and the error state passes
                                        // through.
                                        if (BlockingDownloadElement == null)
                                        {
                                            BlockingDownloadElement = downloadElement;
                                        }
                                    }
                                    else if (BlockingDownloadElement == downloadElement)
                                    {
                                        // The blocker itself failed, so the block is lifted; a
                                        // fatal failure keeps the error state.
                                        BlockingDownloadElement = null;
                                        if (CurrentDownloadElement != null && !CurrentDownloadElement.FailIsFatal)
                                        {
                                            downloadState = ElementsRemainForDownload()
                                                                ? DownloadState.DownloadFinishedButDownloadElementsRemainWithError
                                                                : DownloadState.Complete;
                                        }
                                    }
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    // Terminal states are kept, so late events from elements cannot reopen a
                    // finished, canceled or failed download.
                    downloadState = DownloadState;
                }
            }
            return downloadState;
        }

        private bool DoesFileContainHtmlOrNotExist(string currentFilenameDownload)
        {
            // HTTP errors are sometimes returned as HTML pages hence this being needed to verify our downloaded file.
            var downloadedFileByteArray = Serialiser.CreateMemoryStream(currentFilenameDownload);
            // Reads at most 400 characters from the start of the file and looks for "<html" in any
            // letter case. A null stream from the serialiser counts the same as an HTML file, so
            // the caller reports an HTTP error.
            if (downloadedFileByteArray != null)
            {
                int charactersRead;
                char[] chars;
                using (var reader = new StreamReader(downloadedFileByteArray))
                {
                    chars = new char[HtmlCheckCharLength];
                    charactersRead = reader.ReadBlock(chars, 0, HtmlCheckCharLength);
                }
                var downloadedFile = new string(chars, 0, charactersRead);
                return downloadedFile.ToLowerInvariant().Contains("<html");
            }
            // If file does not exist then it did not download properly.
            return true;
        }

        private void SetTransferError(Exception transferError, IDownloadElement downloadElement)
        {
            // IGNORE transfer error due to previous cancel... Yuk! but the alternative is a queued event is raised even after removing the subscription.
            if (DownloadState == DownloadState.DownloadCanceled)
            {
                return;
            }
            // Stored before any state change so AdaptStateForMultiPartDownload checks FailIsFatal
            // on the element that failed.
            CurrentDownloadElement = downloadElement;
            bool errorHandled = false;
            if (!string.IsNullOrEmpty(transferError.Message))
            {
                // This message is matched case-sensitively. Over 100 MiB the element waits for
                // external power and over 20 MiB it waits for Wi-Fi. A smaller file changes no
                // state but still counts as handled, so DownloadError is not set.
                if (transferError.Message.Contains("size is bigger"))
                {
                    if (downloadElement.FileSize > BatteryFilesizeLimit)
                    {
                        SetDownloadState(DownloadState.DownloadWaitingForExternalPower, downloadElement);
                    }
                    else if (downloadElement.FileSize > ThreeGFilesizeLimit)
                    {
                        SetDownloadState(DownloadState.DownloadWaitingForWiFi, downloadElement);
                    }
                    errorHandled = true;
                }
                else if (transferError.Message.ToLower().Contains("http network provider returned an error"))
                {
                    // This message is matched without regard to case; a last HTTP status of 404
                    // gets its own state, and any other status gives DownloadHttpError.
                    errorHandled = true;
                    SetDownloadState(downloadElement.LastHttpStatus == 404 ? DownloadState.DownloadHttpNotFoundError : DownloadState.DownloadHttpError, downloadElement);                    
                }
            }

            // Any other message, or an empty one, becomes a generic DownloadError.
            if (!errorHandled)
            {
                SetDownloadState(DownloadState.DownloadError, downloadElement);
            }
            // Raised for every error that passes the cancel check, handled or not.
            RaiseTransferDownloadElementComplete(downloadElement);
        }

        /// <summary>
        /// Maps each background transfer status to a download state; statuses not listed throw
        /// InvalidOperationException.
        /// </summary>
        private void SetTransferStatus(IDownloadElement downloadElement)
        {
            switch (downloadElement.TransferStatus)
            {
                case TransferStatus.Transferring:
                    SetDownloadState(DownloadState.Downloading, downloadElement);
                    break;
                case TransferStatus.Completed:
                    // Set before the state change, as on the error path, so the multi-part rules
                    // judge a failure by the element that completed.
                    CurrentDownloadElement = downloadElement;
                    // a file downloaded may not have successfully downloaded and instead a 
                    // special html page is downloaded stating the online location could not be resolved
                    // or we could be missing some metadata
                    if(DoesFileContainHtmlOrNotExist(downloadElement.FilenameDownload(FilenameStem, FileType)))
                    {
                        SetDownloadState(DownloadState.DownloadHttpError, downloadElement);                        
                    }
                    else
                    {
                        SetDownloadState(DownloadState.DownloadFinished, downloadElement);                        
                    }
                    // Raised after the state change for both outcomes, so listeners see the
                    // updated state.
                    RaiseTransferDownloadElementComplete(downloadElement);
                    break;
                // These statuses are all treated as pending.
                case TransferStatus.None:
                case TransferStatus.Unknown:
                case TransferStatus.Waiting:
                    SetDownloadState(DownloadState.DownloadPending, downloadElement);
                    break;
                case TransferStatus.WaitingForExternalPowerDueToBatterySaverMode:
                    SetDownloadState(DownloadState.DownloadWaitingForExternalPowerDueToBatterySaverMode, downloadElement);
                    break;
                case TransferStatus.WaitingForExternalPower:
                    SetDownloadState(DownloadState.DownloadWaitingForExternalPower, downloadElement);
                    break;
                // Waiting for a non-voice-blocking network is shown as waiting for Wi-Fi.
                case TransferStatus.WaitingForNonVoiceBlockingNetwork:
                case TransferStatus.WaitingForWiFi:
                    SetDownloadState(DownloadState.DownloadWaitingForWiFi, downloadElement);
                    break;

                case TransferStatus.Paused:
                    SetDownloadState(DownloadState.DownloadPaused, downloadElement);
                    break;

                default:
                    throw new InvalidOperationException("Unknown BTS state");
            }
        }

        private void RaiseTransferDownloadElementComplete(IDownloadElement downloadElement)
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a NullReferenceException.
            var handler = TransferDownloadElementCompleted;
            if (handler != null)
            {
                handler(this, downloadElement);
            }
        }

        /// <summary>
        /// The element whose completion or failure was handled last; read by the multi-part error
        /// rules and CurrentFilenameDownload.
        /// </summary>
        private IDownloadElement CurrentDownloadElement { get; set; }

        public string AlbumArtistName { get; set; }

        public string ArtistName { get; set; }

        public string Artwork120x120 { get; set; }

        public string Artwork200x200 { get; set; }

        public string CurrencyCode { get; set; }

        public string CurrentFilenameDownload
        {
            get
            {
                // Empty until an element has completed or failed.
                if (CurrentDownloadElement == null)
                {
                    return string.Empty;
                }

                return CurrentDownloadElement.FilenameDownload(FilenameStem, FileType);
            }
        }

        public List<IDownloadElement> DownloadElements { get; set; }

        public int DownloadElementsCount
        {
            get { return DownloadElements.Count; }
        }

        /// <summary>
        /// The element whose wait, pause or error currently holds the state of a multi-part
        /// download; null when nothing blocks.
        /// </summary>
        public IDownloadElement BlockingDownloadElement
        {
            get { return _blockingDownloadElement; }
            set { _blockingDownloadElement = value; }
        }

        public DownloadState DownloadState
        {
            get { return _currentDownloadState; }
            set
            {
                // Equal values are ignored, so StateChanged fires only on a real change; the event
                // passes this parent, not the new state.
                if (_currentDownloadState == value)
                {
                    return;
                }
                _currentDownloadState = value;
                if (StateChanged != null)
                {
                    StateChanged(this);
                }
            }
        }

        public int Duration { get; set; }

        public string EntityId { get; set; }

        public string AffiliateId { get; set; }

        /// <summary>
        /// The stem plus ".jpg", for example shared/transfers/123.jpg for EntityId 123 and no
        /// subfolder.
        /// </summary>
        public string FileNameArtwork { get { return string.Format("{0}.jpg", FilenameStem); } }

        public string FileType { get; set; }

        public string FilenameQueue
        {
            // Always directly under shared/transfers, for example shared/transfers/123.queue,
            // without LocalStorageSubfolder.
            get { return String.Format(@"{0}/{1}.{2}", "shared/transfers", EntityId, QueueExtension); }
        }

        public string FilenameStem
        {
            // Path without extension shared by the artwork and current-file names. EntityId 123
            // with subfolder abc gives shared/transfers/abc/123, while a blank or whitespace
            // subfolder is left out, giving shared/transfers/123.
            get
            {
                var stringBuilder = new StringBuilder();
                stringBuilder.Append("shared/transfers");
                stringBuilder.Append(Path.AltDirectorySeparatorChar);
                if (!string.IsNullOrWhiteSpace(LocalStorageSubfolder))
                {
                    stringBuilder.Append(LocalStorageSubfolder);
                    stringBuilder.Append(Path.AltDirectorySeparatorChar);
                }
                stringBuilder.Append(EntityId);
                return stringBuilder.ToString();
            }
        }

        public string GenreName { get; set; }

        public bool IsAlbum { get; set; }

        public bool IsMultiPartDownload { get; set; }

        public bool IsZuneTransferable { get; set; }

        public string LocalStorageSubfolder { get; set; }

        public string Name { get; set; }

        public string ParentEntityId { get; set; }

        public string PaymentProductId { get; set; }

        public double Price { get; set; }

        public float Progress
        {
            get { return _currentProgress; }
            set
            {
                // Changes under 0.001 are ignored to limit ProgressChanged events; the event
                // carries the new value.
                if (Math.Abs(_currentProgress - value) < 0.001)
                {
                    return;
                }
                _currentProgress = value;
                if (ProgressChanged != null)
                {
                    ProgressChanged(_currentProgress);
                }
            }
        }

        public DownloadPriority DownloadPriority { get; set; }

        public int Sequence { get; set; }

        public int SerialisedDownloadEngineVersion { get; set; }

        public DateTime StreetReleaseDate { get; set; }

        public string TakenFrom { get; set; }

        public bool WillRequireExternalPower
        {
            get { return DownloadStateExtensions.IsWaitingForExternalPower(DownloadState); }
        }

        public bool WillRequireWiFi
        {
            get
            {
                // An explicit user choice decides first: allowing mobile data means no Wi-Fi is
                // needed, and refusing it means Wi-Fi is. Only when unset does the current state
                // decide.
                if (UserAllowsDownloadOverMobileConnection != null)
                {
                    return !UserAllowsDownloadOverMobileConnection.Value;
                }
                return DownloadState == DownloadState.DownloadWaitingForWiFi || WillRequireExternalPower;
            }
        }

        public bool? UserAllowsDownloadOverMobileConnection { get; set; }

        public bool NextElement()
        {
            // True when any element is not Completed; false for an empty list.
            return DownloadElements.Count(x => x.TransferStatus != TransferStatus.Completed) > 0;
        }

        public bool ElementsRemainForDownload()
        {
            // False only when every element is Completed, which includes an empty list where 0
            // equals 0.
            var downloadedCount = DownloadElements.Count(x => x.TransferStatus == TransferStatus.Completed);
            if (downloadedCount == DownloadElementsCount)
            {
                return false;
            }
            return true;
        }

        public void Subscribe(IBackgroundTransferRequest request, IDownloadElement downloadElement)
        {
            if (request == null)
            {
                throw new ArgumentNullException("backgroundTransferRequest");
            }

            // A null request throws, but a null element, or one whose EntityId matches no element
            // in the list, is ignored silently. Matching is by EntityId, not by reference.
            if (downloadElement == null || !DownloadElements.Any(x => x.EntityId == downloadElement.EntityId))
            {
                return;
            }
            // Handlers are attached before the element is linked to the request, so they are in
            // place for its first events.
            downloadElement.ProgressChange += OnDownloadElementProgressChange;
            downloadElement.TransferError += OnDownloadElementTransferError;
            downloadElement.TransferStatusChange += OnDownloadElementTransferStatusChange;
            downloadElement.Subscribe(request);
        }

        public void UnSubscribe(IBackgroundTransferRequest currentRequest)
        {
            if (currentRequest == null)
            {
                return;
            }
            // The element is found by its transfer id matching the request id; a null request or
            // no match does nothing.
            var downloadElement = DownloadElements.FirstOrDefault(x => x.BackgroundTransferServiceId == currentRequest.RequestId);
            if (downloadElement == null)
            {
                return;
            }
            downloadElement.UnSubscribe(currentRequest);
            downloadElement.ProgressChange -= OnDownloadElementProgressChange;
            downloadElement.TransferError -= OnDownloadElementTransferError;
            downloadElement.TransferStatusChange -= OnDownloadElementTransferStatusChange;            
        }
    }
}
