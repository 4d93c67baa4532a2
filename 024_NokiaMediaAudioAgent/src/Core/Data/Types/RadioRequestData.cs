/*
 * Base row type for stored radio requests, keyed by a caller-supplied RadioInstanceId string.
 * RadioType, Territory and a version stamp are the other mapped columns. Subclasses supply Seed
 * and set RadioType for their kind, as PlayMeRadioRequestData does in its constructor.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// One table holds every radio request kind, told apart by RadioType; a discriminator value
    /// with no mapping loads as GarvaToRequestData, the default.
    /// </summary>
    [Table]
    [InheritanceMapping(Code = "Preview", Type = typeof (PreviewRadioRequestData), IsDefault = false)]
    [InheritanceMapping(Code = "Artist", Type = typeof (ArtistRadioRequestData), IsDefault = false)]
    [InheritanceMapping(Code = "PlayMe", Type = typeof (PlayMeRadioRequestData), IsDefault = false)]
    [InheritanceMapping(Code = "Mix", Type = typeof (GarvaToRequestData), IsDefault = true)]
    public abstract class RadioRequestData : DataTableBase, IRadioRequestData
    {
        #region Private members

        private RadioProviderType _radioType;
        private string _radioInstanceId;
        private string _territory;
        [Column(IsVersion = true)] private Binary _version;

        #endregion

        /// <summary>
        /// This is the discriminator that LINQ to SQL reads to decide which subclass to create for
        /// each loaded row.
        /// </summary>
        [Column(CanBeNull = false, IsDiscriminator = true)]
        public RadioProviderType RadioType
        {
            get { return _radioType; }
            set { SetIfChanged(ref _radioType, value, "RadioType"); }
        }

        /// <summary>
        /// IsDbGenerated is false, so the ID must be assigned before the row is inserted.
        /// </summary>
        [Column(CanBeNull = false, IsPrimaryKey = true, IsDbGenerated = false)]
        public string RadioInstanceId
        {
            get { return _radioInstanceId; }
            set { SetIfChanged(ref _radioInstanceId, value, "RadioInstanceId"); }
        }

        [Column(CanBeNull = false)]
        public string Territory
        {
            get { return _territory; }
            set { SetIfChanged(ref _territory, value, "Territory"); }
        }

        /// <summary>
        /// Has no Column attribute, so it is never stored; each subclass computes it itself.
        /// </summary>
        public abstract string Seed { get; }
    }
}
