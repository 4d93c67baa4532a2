/*
 * Reports which radio features are enabled. It raises property change notifications and has a
 * separate event for changes to radio enablement.
 */
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;
using Nokia.Service.Media.Types.Store;
using System;
using System.ComponentModel;

namespace Nokia.Media.MusicClient.Models.Radio.Enabled
{
    public interface IRadioEnabled : INotifyPropertyChanged
    {
        event EventHandler RadioEnabledChanged;

        bool AnyRadioEnabled { get; }

        bool CreateRadioEnabled { get;  }


        bool GarvaToEnabled { get; }
    }
}
