/*
 * Contract letting an app bar ask which commands to show for the current selection, run them
 * asynchronously, read the selected count, clear the selection and hear of selection changes.
 */
using System;
using System.Threading.Tasks;

namespace Nokia.Entertainment.Music.Client.ViewModels
{
    internal interface IAppBarSelectable
    {
        bool ShowDelete { get; }

        bool ShowOffline { get; }

        bool ShowRefresh { get; }

        bool ShowPin { get; }

        bool ShowUnPin { get; }

        bool CanPlaySelected { get; }

        bool CanQueueSelected { get; }

        Task DeleteAsync();

        Task OfflineAsync();

        Task RefreshAsync();

        Task PinAsync();

        Task UnPinAsync();

        Task PlaySelectionAsync();

        Task QueueSelectionAsync();

        int SelectedCount { get; }

        void DeselectAll();

        event Action SelectionChanged;
    }
}
