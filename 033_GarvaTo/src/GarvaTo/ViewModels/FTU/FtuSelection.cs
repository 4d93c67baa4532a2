using System;
using System.Threading.Tasks;
using GarvaTo.Features;
using GarvaTo.Features.Utilities;

namespace GarvaTo.ViewModels.FTU
{
    /// <summary>
    /// One choice in a first-run selection list (e.g. a genre): the item and whether the user
    /// has picked it. A change of the pick is reported to the owner.
    /// </summary>
    /// <typeparam name="T">The item chosen.</typeparam>
    public class FtuSelection<T> : NotifyPropertyChangedBase
    {
        private readonly Func<FtuSelection<T>, Task> _selectionChanged;
        private bool _selected;
        private T _item;

        public FtuSelection(IDispatcher dispatcher, T item, Func<FtuSelection<T>, Task> selectionChanged)
            : base(dispatcher)
        {
            Item = item;
            _selectionChanged = selectionChanged;
        }

        /// <summary>
        /// Settable so a placeholder row can be filled in once its item has arrived.
        /// </summary>
        public T Item
        {
            get { return _item; }
            set { SetProperty(ref _item, value); }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (SetProperty(ref _selected, value) && _selectionChanged != null)
                {
                    _selectionChanged(this);
                }
            }
        }
    }
}
