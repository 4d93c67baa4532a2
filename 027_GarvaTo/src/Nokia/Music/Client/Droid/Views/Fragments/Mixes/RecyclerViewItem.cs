namespace Nokia.Music.Client.Droid.Views.Fragments.Mixes
{
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.Media;
    using Android.Views;
    using Android.Widget;
    using Nokia.Music;
    using Nokia.Music.Client.Droid.UIControls;
    using Nokia.Music.Features;
    using Nokia.Music.ViewModels;
    using Cirrious.CrossCore;
    using Nokia.Music.Client.Droid.Helpers;
    using Android.Util;
    using Android.OS;

    /// <summary>
    /// A single child type of <see cref="MixesViewHolder"/>.
    /// </summary>
    /// <typeparam name="T">The type of view model to create when binding.</typeparam>
    internal class RecyclerViewItem<T> : RecyclerViewItemBase
    {
        /// <summary>
        /// Payload of type T for one recycler row.
        /// </summary>
        public T Item { get; set; }
    }

    /// <summary>
    /// Abstract base class of <see cref="RecyclerViewItem{T}"/> for loose coupling.
    /// </summary>
    internal abstract class RecyclerViewItemBase
    {
    }
}
