/*
 * Event data carrying one Mix as the radio instance, fixed at construction and not settable from
 * outside.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Music.Types;
using System;

namespace Nokia.Media.MusicClient.Models.Radio.Offline
{
    public class RadioInstanceEventArgs : EventArgs
    {
        public RadioInstanceEventArgs(Mix radioInstance)
        {
            this.RadioInstance = radioInstance;
        }

        public Mix RadioInstance { get; private set; }
    }
}
