/*
 * Event data pairing a radio instance id with the RadioError it hit; both are set once in the
 * constructor and are read-only outside.
 */
using Nokia.Media.AudioAgent.Core;
using System;

namespace Nokia.Media.MusicClient.Models.Radio.Offline
{
    public class RadioInstanceErrorEventArgs : EventArgs
    {
        public RadioInstanceErrorEventArgs(
            string radioInstanceId,
            RadioError radioError)
        {
            this.RadioInstanceId = radioInstanceId;
            this.RadioError = radioError;
        }

        public RadioError RadioError { get; private set; }

        public string RadioInstanceId { get; private set; }
    }
}
