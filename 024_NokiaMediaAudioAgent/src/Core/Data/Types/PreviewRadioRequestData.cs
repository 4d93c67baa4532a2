namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    using System.Data.Linq.Mapping;
    using Microsoft.Phone.Data.Linq.Mapping;

    /// <summary>
    /// Indexes serve lookups by entity id alone and by entity id within a territory.
    /// </summary>
    [Index(Columns = "EntityId")]
    [Index(Columns = "EntityId, Territory")]
    public class PreviewRadioRequestData : RadioRequestData, IPreviewRadioRequestData
    {
        /// <summary>
        /// Gets or sets the initial play index.
        /// </summary>
        [Column(CanBeNull = true)]
        public int InitialPlayIndex
        {
            // Mapped as nullable but typed int, so a stored null cannot be read into it.
            get { return _initialPlayIndex; }
            set { SetIfChanged(ref _initialPlayIndex, value, "InitialPlayIndex"); }
        }

        /// <summary>
        /// Gets or sets the entity id seeding the preview.
        /// </summary>
        [Column(CanBeNull = true)]
        public string EntityId
        {
            get { return _entityId; }
            set { SetIfChanged(ref _entityId, value, "EntityId"); }
        }

        /// <summary>
        /// Gets the seed parameter to use for requests.
        /// </summary>
        public override string Seed 
        {
            // The request seed is the entity id, null when none has been set.
            get { return EntityId; }
        }

        private string _entityId;
        private int _initialPlayIndex;
    }
}
