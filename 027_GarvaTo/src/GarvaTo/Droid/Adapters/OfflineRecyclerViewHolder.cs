/*
 * Wires a row's optional refresh and cancel buttons to commands that act on whichever mix the
 * holder is bound to at the moment of the tap.
 */
using System;
using Android.Views;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Commands;
using GarvaTo.Droid.UIControls;
using GarvaTo.Features.Types.Radio;

namespace GarvaTo.Droid.Adapters
{
    public class OfflineRecyclerViewHolder : MvxRecyclerViewHolder
    {
        public OfflineRecyclerViewHolder(View view, MvxAndroidBindingContext context, IAsyncMusicCommand<OfflineMix> refreshCommand, IMusicCommand<OfflineMix> cancelCommand)
            : base(view, context)
        {
            var navigationButton = view.FindViewById<ActionButton>(Resource.Id.ib_row_navigation);
            // Layouts without this button simply get no handler.
            if (navigationButton != null)
            {
                // The task from ExecuteAsync is discarded by the Action, so the click returns
                // without waiting for the refresh.
                navigationButton.Click += (sender, args) => ExecuteCommandOnItem(refreshCommand.CanExecute, h => refreshCommand.ExecuteAsync(h));
            }

            var cancelButton = view.FindViewById<ActionButton>(Resource.Id.ib_row_cancel);
            if (cancelButton != null)
            {
                cancelButton.Click += (sender, args) => ExecuteCommandOnItem(cancelCommand.CanExecute, h => cancelCommand.Execute(h));
            }
        }

        private void ExecuteCommandOnItem(Func<OfflineMix, bool> canExecute, Action<OfflineMix> execute)
        {
            // DataContext is read at click time rather than in the constructor, so a recycled
            // holder acts on its current item; a null or non-OfflineMix context does nothing.
            var mix = DataContext as OfflineMix;

            if (mix == null)
            {
                return;
            }

            // If the command we want to execute is not available based on the item ignore
            if (!canExecute.Invoke(mix))
            {
                return;
            }

            execute.Invoke(mix);
        }
    }
}
