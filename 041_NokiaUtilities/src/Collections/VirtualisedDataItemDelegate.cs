namespace Nokia.Utilities.Collections
{
    /// <summary>
    /// Collection generic delegate declaration
    /// </summary>
    /// <typeparam name="T">The data type of the item</typeparam>
    /// <param name="data">Virtulised data item</param>
    public delegate void VirtualisedDataItemDelegate<T>(VirtualisedDataItem<T> data) where T : class;
}
