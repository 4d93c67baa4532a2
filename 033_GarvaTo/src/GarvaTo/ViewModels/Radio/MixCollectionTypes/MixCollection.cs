namespace GarvaTo.ViewModels.Radio.MixCollectionTypes
{
    using Nokia.Music.Types;

    /// <summary>
    /// Stores a list of mixes within a mix group
    /// </summary>
    public class MixCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MixCollection" /> class.
        /// </summary>
        /// <param name="mixGroup">The mix group.</param>
        /// <param name="isHeader">if set to <c>true</c> [is header].</param>
        public MixCollection(MixGroup mixGroup, bool isHeader = false)
        {
            MixGroup = mixGroup;
            IsHeader = isHeader;
        }

        /// <summary>
        /// Gets the mix group.
        /// </summary>
        /// <value>
        /// The mix group.
        /// </value>
        public MixGroup MixGroup { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is header.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is header; otherwise, <c>false</c>.
        /// </value>
        public bool IsHeader { get; private set; }
    }
}
