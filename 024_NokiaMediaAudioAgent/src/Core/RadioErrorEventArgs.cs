/*
 * Carries a radio error, the Mix it happened on and an always-show flag; the constructor's
 * stationId parameter holds a Mix and is stored in Mix.
 */
using Nokia.Music.Types;

namespace Nokia.Media.AudioAgent.Core
{
    public class RadioErrorEventArgs
    {
        public RadioErrorEventArgs() { }

        public RadioErrorEventArgs(RadioError radioError, Mix stationId, bool alwaysShowError = false)
        {
            RadioError = radioError;
            Mix = stationId;
            AlwaysShowError = alwaysShowError;
        }

        public RadioError RadioError { get; set; }
        public Mix Mix { get; set; }
        public bool AlwaysShowError { get; set; }
    }
}
