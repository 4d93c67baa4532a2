namespace Nokia.Utilities.Collections
{
    using System.ComponentModel;

    /// <summary>
    /// One slot of a virtualised list: it stands in the list from the moment the total count is known and
    /// gets its Item when the page holding it has been fetched. Bindings follow the change through PropertyChanged.
    /// </summary>
    /// <typeparam name="T">The data type of the item</typeparam>
    public sealed class VirtualisedDataItem<T> : INotifyPropertyChanged where T : class
    {
        private T item;

        public VirtualisedDataItem()
        {
        }

        public VirtualisedDataItem(T item)
        {
            this.item = item;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets or sets the data; null while the slot's page has not been fetched.</summary>
        public T Item
        {
            get
            {
                return this.item;
            }

            set
            {
                if (ReferenceEquals(this.item, value))
                {
                    return;
                }

                this.item = value;
                var handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Item"));
                }
            }
        }
    }
}
