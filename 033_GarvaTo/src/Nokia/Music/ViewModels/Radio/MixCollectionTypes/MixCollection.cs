/*
 * Pairs a MixGroup with a header flag that defaults to false; both are fixed once the constructor
 * sets them.
 */
namespace Nokia.Music.ViewModels.Radio.MixCollectionTypes
{
    using Nokia.Music.Types;

    public class MixCollection
    {
        public MixGroup MixGroup { get; private set; }
        public bool IsHeader { get; private set; }

        public MixCollection(MixGroup mixGroup, bool isHeader = false)
        {
            this.MixGroup = mixGroup;
            this.IsHeader = isHeader;
        }
    }
}
