using System;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Features.Analytics.Collectors.Timers;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Player
{
/// <summary>
/// Facade class that sits in the middle between the UI and Model layers on the player
/// </summary>
public sealed class PlayerModel : IPlayer
{
    /// <summary>
    /// Model of the current player
    /// </summary>
    private readonly IPlayerProcess _playerProcess;

    private readonly ITimingCollectorFactory _timeCollectorFactory;

    /// <summary>
    /// Callback action for when an on error message is called
    /// </summary>
    private Action<ErrorServiceEventArgs> _onErrorCallbackAction;

    public PlayerModel(IPlayerProcess playerProcess, ITimingCollectorFactory timeCollectorFactory)
    {
      if (playerProcess == null)
      {
        throw new ArgumentNullException("playerProcess");
      }

      _playerProcess = playerProcess;

      // PlayerDetails is checked once here because the event accessors and the PlayerState
      // property read through it without a null check.
      if (playerProcess.PlayerDetails == null)
      {
        throw new InvalidOperationException("PlayerDetails is null");
      }

      if (timeCollectorFactory == null) throw new ArgumentNullException("timeCollectorFactory");
      _timeCollectorFactory = timeCollectorFactory;

      // The process error is forwarded through OnErrorOccured, so a callback set later with
      // SetOnErrorCallback still receives it.
      _playerProcess.ErrorOccured += OnErrorOccured;
    }

    /// <summary>
    /// Sets the callback invoked when the player process reports an error
    /// </summary>
    public void SetOnErrorCallback(Action<ErrorServiceEventArgs> callback)
    {
      // Only one callback is kept; setting another replaces the previous one, and null turns
      // forwarding off.
      _onErrorCallbackAction = callback;
    }

    private void OnErrorOccured(ErrorServiceEventArgs args)
    {
      // The field is copied to a local so that a callback cleared by another thread between the
      // check and the call cannot cause a null invocation.
      var callback = _onErrorCallbackAction;
      if (callback != null)
      {
        callback(args);
      }
    }

    #region IPlayer Interface Members

    public event Action<IPlayerDetails> PlayerDetailsChanged
    {
      // Handlers are attached to the details object that exists at subscription time, so they
      // follow that instance rather than this model.
      add { PlayerDetails.Changed += value; }
      remove { PlayerDetails.Changed -= value; }
    }

    public event Action<PlayerState> PlayerStateChanged
    {
      add { _playerProcess.PlayerStateChanged += value; }
      remove { _playerProcess.PlayerStateChanged -= value; }
    }

    public IPlayable CurrentPlayable
    {
      get { return _playerProcess.CurrentPlayable; }
    }

    public IPlayerDetails PlayerDetails
    {
      get { return _playerProcess.PlayerDetails; }
    }

    public PlayerState PlayerState
    {
      get { return PlayerDetails.PlayerState; }
    }

    /// <summary>
    /// Method to see if the playable is currently relevant to the Player
    /// </summary>
    public bool IsPlaying(IPlayable playable)
    {
      // A null playable throws here, while a null CurrentPlayable simply gives false.
      return playable.Equals(CurrentPlayable);
    }

    /// <summary>
    /// Wrapper around the pause Play Process.Pause method
    /// </summary>
    public Task Pause()
    {
      return _playerProcess.Pause();
    }

    /// <summary>
    /// Wrapper around the Play Process.Play method
    /// </summary>
    public Task Play()
    {
      // Play is ignored while buffering because Start has already asked the process to play and
      // will handle the buffering itself.
      if (PlayerState == PlayerState.Buffering)
      {
        //Do not allow invoking PlayerProcess.Play() if the player is buffering as PlayerModel.Start() method already calls Play() and handles the Buffering state.
        return TaskUtility.NoOperation();
      }

      return _playerProcess.Play();
    }

    /// <summary>
    /// Resets the player if the playable is playing
    /// </summary>
    public Task ResetIfPlaying(IPlayable playable)
    {
      if (!IsPlaying(playable))
      {
        return TaskUtility.NoOperation();
      }

      // Stop is only issued for the playable that is current, so resetting some other item leaves
      // playback untouched.
      return Stop();
    }

    /// <summary>
    /// Wrapper around the Play Process.SkipBackward method
    /// </summary>
    public Task SkipBackward()
    {
      return _playerProcess.SkipBackward();
    }

    /// <summary>
    /// Wrapper around the Play Process.SkipForward method
    /// </summary>
    public Task SkipForward()
    {
      var playable = CurrentPlayable as RadioPlayable;
      // With nothing playing, the skip becomes a logged no-op and no timing starts.
      if (Equals(CurrentPlayable, null))
      {
        Logger.Warning(this, "Expected CurrentPlayable to be RadioPlayable, was {0}.", CurrentPlayable);
        return TaskUtility.NoOperation();
      }

      // Any current playable that is not a RadioPlayable cannot be skipped and throws.
      if (Equals(playable, null))
      {
        throw new NotSupportedException("Unknown type of playable during skip");
      }

      // The manual skip timer is chosen by session type, so streaming and offline skips are timed
      // separately.
      var target = playable.IsStreaming ? UserEventTarget.ItemSkippedInStreamingSessionManual : UserEventTarget.ItemSkippedInOfflineSessionManual;
      var collector = _timeCollectorFactory.GetCollector(target);

      // Timing starts before the skip is requested so the measured span covers the whole skip.
      collector.StartTiming();

      return _playerProcess.SkipForward();
    }

    /// <summary>
    /// Starts the player with the specified playable
    /// </summary>
    public async Task<bool> Start(IPlayable playable)
    {
      var playing = false;

      var radioPlayable = playable as RadioPlayable;

      // Starting the item that is already active never relaunches it; at most it resumes playback.
      if (IsMixAlreadyPlaying(playable))
      {
        if (radioPlayable != null)
        {
          var isOfflineDownload = radioPlayable.IsOfflineDownload;

          var radioPlayableToStream = CurrentPlayable as RadioPlayable;
          // Resuming an offline download calls Play even when it is not paused, but only if both
          // the requested and the current item are offline downloads.
          if (radioPlayableToStream != null && radioPlayableToStream.IsOfflineDownload && isOfflineDownload)
          {
            Logger.Debug(this, "Asking for the same Offline mix to be played");
            await _playerProcess.Play();
          }
          else if (_playerProcess.PlayerDetails.PlayerState == PlayerState.Paused)
          {
            Logger.Debug(this, "Starting from pause");
            await _playerProcess.Play();
          }
          else
          {
            Logger.Debug(this, "Playable is equal - ignoring");
          }
        }
        else
        {
          Logger.Debug(this, "Playable is equal - ignoring");
        }
        // The already-active path always reports true, including the branch that does nothing.
        playing = true;
      }
      else
      {
        Logger.Debug(this, "Attempting to start playable: {0}", playable.Name);

        if (radioPlayable != null)
        {
          // Automatic skip timing starts for a new radio item, chosen by whether it streams.
          _timeCollectorFactory.GetCollector(radioPlayable.IsStreaming
                ? UserEventTarget.ItemSkippedInStreaming
                : UserEventTarget.ItemSkippedInOffline).StartTiming();
        }

        // Both manual skip timers are interrupted because a fresh launch ends any manual skip that
        // was still being measured.
        _timeCollectorFactory.GetCollector(UserEventTarget.ItemSkippedInStreamingSessionManual).TimingInterrupted();
        _timeCollectorFactory.GetCollector(UserEventTarget.ItemSkippedInOfflineSessionManual).TimingInterrupted();
          
        playing = await _playerProcess.Launch(playable);
      }
      
      return playing;
    }

    /// <summary>
    /// Determines if the currently played Mix matches the Mix provided in the parameter
    /// </summary>
    private bool IsMixAlreadyPlaying(IPlayable playable)
    {
      // An equal playable only counts as already playing while the player is not Closed, Error or
      // Stopped, so a finished or failed item is launched again.
      return ((CurrentPlayable != null)
        && object.Equals(CurrentPlayable, playable)
        && (_playerProcess.PlayerDetails.PlayerState != PlayerState.Closed)
        && (_playerProcess.PlayerDetails.PlayerState != PlayerState.Error)
        && (_playerProcess.PlayerDetails.PlayerState != PlayerState.Stopped));
    }

    /// <summary>
    /// Stops the current player
    /// </summary>
    public Task Stop()
    {
      return _playerProcess.Stop();
    }

    /// <summary>
    /// Updates the play position from the player process while playing
    /// </summary>
    public async Task UpdatePlayPositionAsync()
    {
      // The cast assumes the process supplies the concrete PlayerDetails type; any other
      // implementation throws InvalidCastException here.
      var details = (PlayerDetails) PlayerDetails;

      if (PlayerState == PlayerState.Playing)
      {
        var playPosition = await _playerProcess.GetCurrentPlayPosition();
        // A position of zero or less is not written, so the last known position is kept.
        if (playPosition > 0)
        {
          details.PlayPosition = TimeSpan.FromMilliseconds(playPosition);
        }
      }
    }

    /// <summary>
    /// Called to ensure player is correctly restored after an app resume
    /// </summary>
    public async Task Restore()
    {
      await _playerProcess.Restore();
    }

    #endregion
}
}
