/*
 * Keeps a bindable list of the download pipeline's pending or failed track downloads and turns
 * user commands into pipeline Retry and Remove calls. On navigation to the page, the list is
 * filled from the pipeline's current downloads, and the handlers for added and finished downloads
 * are subscribed. On navigation away, those handlers are unsubscribed, and every entry is disposed
 * and cleared. Changes to Downloads from pipeline events and from the remove-all confirmation go
 * through the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Device;
using Nokia.Utilities.Phone.Input;

namespace Nokia.Media.MusicClient.ViewModels.DownloadManager
{
	/// <summary>
	/// View model for the Download Manager view.
	/// </summary>
	public sealed class DownloadManagerViewModel : MusicViewModelBase
	{
		/// <summary>
		/// Only binds the command handlers here; DownloadPipeline is injected as a property, so it
		/// is first used in the navigation hooks.
		/// </summary>
		public DownloadManagerViewModel()
		{
			this.RetryDownloadCommand = new DelegateCommand<DownloadManagerEntry>(this.OnRetryDownloadCommand);
			this.RetryAllDownloadsCommand = new DelegateCommand(this.OnRetryAddDownloadsCommand);
			this.RemoveDownloadCommand = new DelegateCommand<DownloadManagerEntry>(this.OnRemoveDownloadCommand);
			this.RemoveAllDownloadsCommand = new DelegateCommand(this.OnRemoveAddDownloadsCommand);
			this.ShowMessageCommand = new DelegateCommand<DownloadManagerEntry>(this.OnShowMessageCommand);
			this.Downloads = new OptimisedObservableCollection<DownloadManagerEntry>();
		}

		/// <summary>
		/// Gets or sets the device information.
		/// </summary>
		[Inject]
		public IDeviceInfo DeviceInfo { get; set; }

		/// <summary>
		/// Sets the download pipeline.
		/// </summary>
		[Inject]
		public IDownloadPipeline DownloadPipeline { private get; set; }

		public OptimisedObservableCollection<DownloadManagerEntry> Downloads { get; private set; }

		public ICommand RemoveAllDownloadsCommand { get; private set; }

		public ICommand RemoveDownloadCommand { get; private set; }

		public ICommand RetryAllDownloadsCommand { get; private set; }

		public ICommand RetryDownloadCommand { get; private set; }

		public ICommand ShowMessageCommand { get; private set; }

		/// <summary>
		/// Unsubscribing comes before disposal, so later pipeline events no longer reach this view
		/// model while its entries are disposed and cleared.
		/// </summary>
		protected override void NavigatedFromHook()
		{
			this.DownloadPipeline.DownloadAdded -= this.OnDownloadAdded;
			this.DownloadPipeline.DownloadFinished -= this.OnDownloadFinished;

			foreach (DownloadManagerEntry entry in this.Downloads)
			{
				entry.Dispose();
			}
			Downloads.Clear();
		}

		/// <summary>
		/// Undone by NavigatedFromHook, which removes these two handlers and empties the list
		/// again.
		/// </summary>
		protected override void NavigatedToHook()
		{
			this.PopulateDownloads();
			DownloadPipeline.DownloadAdded += this.OnDownloadAdded;
			DownloadPipeline.DownloadFinished += this.OnDownloadFinished;
		}

		/// <summary>
		/// True for albums and cancelled states, but false for Complete, so a finished download
		/// keeps its entry. For example, DownloadCanceled is not shown and is not Complete, so it
		/// is removed.
		/// </summary>
		private static bool ShouldBeRemoved(IDownload download)
		{
			return !ShouldBeShown(download) && download.DownloadState != DownloadState.Complete;
		}

		/// <summary>
		/// Only non-album downloads that are neither complete nor cancelled in any of the three
		/// cancel states are listed.
		/// </summary>
		private static bool ShouldBeShown(IDownload download)
		{
			return download != null
				&& !download.IsAlbum
				&& download.DownloadState != DownloadState.Complete
				&& download.DownloadState != DownloadState.ZuneCanceled
				&& download.DownloadState != DownloadState.PaymentCancelled
				&& download.DownloadState != DownloadState.DownloadCanceled;
		}

		private DownloadManagerEntry CreateDownloadManagerEntry(IDownload download)
		{
			return new DownloadManagerEntry(this.ApplicationDispatcher, DeviceInfo) { Download = download };
		}

		/// <summary>
		/// The filter runs on the raising thread; only the Add is marshalled to the UI thread.
		/// </summary>
		private void OnDownloadAdded(IDownload download)
		{
			if (ShouldBeShown(download))
			{
				ApplicationDispatcher.UiDispatch(() =>
				{
					Downloads.Add(CreateDownloadManagerEntry(download));
				});
			}
		}

		private void OnDownloadFinished(IDownload download)
		{
			// This lookup runs on the UI thread, inside the dispatch.
			ApplicationDispatcher.UiDispatch(() =>
			{
				// Matches by reference, because == on an interface type compares references.
				var entry = Downloads.FirstOrDefault(x => x.Download == download);
				if (entry != null)
				{
					if (ShouldBeRemoved(download))
					{
						entry.Download = null;
						if (Downloads.Contains(entry))
						{
							Downloads.Remove(entry);
						}
					}
				}
			});
		}

		private void OnRemoveAddDownloadsCommand()
		{
			// Button index 0 is OK, which is the index the response handler checks for.
			MessageBox.BeginShow(Resource.DownloadContextMenuRemoveAllConfirmTitle, Resource.DownloadContextMenuRemoveAllConfirmText, new[] { Resource.MessageBoxOkButton, Resource.ApplicationButtonCancel }, 0, this.OnRemoveAddDownloadsResponse, null);
		}

		private void OnRemoveAddDownloadsResponse(IAsyncResult asyncResult)
		{
			int? selectedIndex = MessageBox.EndShow(asyncResult);
			// Cancel, or any result other than 0, leaves the downloads untouched.
			if (selectedIndex == 0)
			{
				// The list snapshot is taken on the UI thread; removal then runs on the thread
				// pool, so the confirm callback returns at once.
				ApplicationDispatcher.UiDispatch(() =>
				{
					// ToList copies the downloads, so the thread-pool work does not read the
					// UI-bound collection.
					var downloads = this.Downloads.Select(x => x.Download).ToList();
					ApplicationDispatcher.ThreadPoolDispatch(() =>
					{
						foreach (var download in downloads)
						{
							this.DownloadPipeline.Remove(download);
						}

						// Collects each removed track's parent id once. RemoveStaleAlbums then
						// removes the pipeline downloads whose EntityId is one of those ids.
						var albums = downloads.Select(x => x.ParentEntityId).Distinct().ToList();
						this.RemoveStaleAlbums(albums);
					});
				});
			}
		}

		private void OnRemoveDownloadCommand(DownloadManagerEntry downloadItem)
		{
			this.DownloadPipeline.Remove(downloadItem.Download);
		}

		private void OnRetryAddDownloadsCommand()
		{
			// Skips downloads whose state means they will process anyway, so only stalled or
			// failed ones are retried.
			var downloads = this.Downloads.Select(x => x.Download).Where(x => !x.DownloadState.IsADownloadStateThatWillProcess()).ToList();
			foreach (var download in downloads)
			{
				this.DownloadPipeline.Retry(download);
			}
		}

		private void OnRetryDownloadCommand(DownloadManagerEntry downloadItem)
		{
			this.DownloadPipeline.Retry(downloadItem.Download);
		}

		private void OnShowMessageCommand(DownloadManagerEntry downloadItem)
		{
			// Some states yield an empty message, and then no dialog is shown.
			string message = downloadItem.DownloadState.GetMessageBoxPopupTextForDownloadState(downloadItem.DownloadCompletionType);
			if (!string.IsNullOrEmpty(message))
			{
				MessageBox.BeginShow(downloadItem.Name, message, new[] { Resource.DownloadManagerItemMessageClose });
			}
		}

		private void PopulateDownloads()
		{
			IEnumerable<DownloadManagerEntry> entries = DownloadPipeline.Downloads.Where(ShouldBeShown).Select(CreateDownloadManagerEntry);
			this.Downloads.ReplaceWith(entries, int.MaxValue);
		}

		private void RemoveStaleAlbums(IEnumerable<string> albumEntityIds)
		{
			var downloadsToRemove = DownloadPipeline.Downloads.Where(x => albumEntityIds.Contains(x.EntityId));
			foreach (IDownload download in downloadsToRemove)
			{
				this.DownloadPipeline.Remove(download);
			}
		}
	}
}
