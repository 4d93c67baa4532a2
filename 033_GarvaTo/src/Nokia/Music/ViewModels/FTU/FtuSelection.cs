namespace Nokia.Music.ViewModels.FTU
{
    using System;
    using System.Threading.Tasks;
    using Nokia.Music.Features;
    using Nokia.Music.Features.Utilities;

    /// <summary>
    /// An item offered on a first-time-use page, and whether the user has picked it. A slot may
    /// start empty (a null item) and be filled once suggestions arrive.
    /// </summary>
    public class FtuSelection<T> : NotifyPropertyChangedBase
    {
        private readonly Func<FtuSelection<T>, Task> _selectionChanged;

        private T _item;

        private bool _selected;

        /// <param name="onSelectionChanged">Told each time <see cref="Selected"/> changes.</param>
        public FtuSelection(IDispatcher dispatcher, T item, Func<FtuSelection<T>, Task> onSelectionChanged = null)
            : base(dispatcher)
        {
            this._item = item;
            this._selectionChanged = onSelectionChanged;
        }

        public T Item
        {
            get { return this._item; }
            set { this.SetProperty(ref this._item, value); }
        }

        public bool Selected
        {
            get
            {
                return this._selected;
            }

            set
            {
                if (this.SetProperty(ref this._selected, value) && this._selectionChanged != null)
                {
                    this._selectionChanged(this);
                }
            }
        }
    }
}
