/*
 * Represents a radio request with no seed. The constructor sets RadioType to PlayMe, which matches
 * this type's inheritance code, and Seed always returns string.Empty.
 */
namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    using Nokia.Media.AudioAgent.Core.Data.Interfaces;

    public class PlayMeRadioRequestData : RadioRequestData, IPlayMeRequestData
    {
        #region Constructor

        public PlayMeRadioRequestData()
        {
            this.RadioType = RadioProviderType.PlayMe;
        }

        #endregion

        public override string Seed { get { return string.Empty; } }
    }
}
