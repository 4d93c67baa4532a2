using System.Threading;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Serialisation;
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Features.Player
{
  /// <summary>
  /// A service used to save the currently played playable, so when the application resumes from Back stack suspended state,
  /// the play back can be resumed. Like video player resume
  /// </summary>
  public sealed class PlayableRestore : IPlayableRestore
  {
    /// <summary>
    /// A single file name means only the most recent playable is ever kept.
    /// </summary>
    internal const string PlaySessionFilename = "CurrentPlaySession.dat";

    private readonly IPlayableFactory _playableFactory;
    private readonly SemaphoreSlim _semaphore;
    private readonly ISerialiser _serialiser;

    public PlayableRestore(ISerialiser serialiser, IPlayableFactory playableFactory)
    {
      if (serialiser == null)
      {
        throw new ArgumentNullException("serialiser");
      }
      _serialiser = serialiser;

      if (playableFactory == null)
      {
        throw new ArgumentNullException("playableFactory");
      }
      _playableFactory = playableFactory;

      // A count of one serialises save, load and delete so that they never touch the session file
      // at the same time.
      _semaphore = new SemaphoreSlim(1);
    }

    /// <summary>
    /// Removes the saved state of the last played playable
    /// </summary>
    public async Task RemoveAsync()
    {
      try
      {
        await _semaphore.WaitAsync();

        // Failures are logged rather than thrown, so removing state that is already gone does not
        // reach the caller.
        await _serialiser.DeleteAsync(PlaySessionFilename, false);
      }
      catch (Exception ex)
      {
        Logger.Warning(this, "RemoveAsync exception caught: {0}", ex);
      }
      finally
      {
        _semaphore.Release();
      }
    }

    /// <summary>
    /// Gets the saved state of the last playable played in this application. If not found, return null.
    /// </summary>
    public async Task<IPlayable> RestoreAsync()
    {
      try
      {
        await _semaphore.WaitAsync();

        string playableString = await _serialiser.LoadAsync<string>(PlaySessionFilename);

        // A missing or empty file yields null, which means there is nothing to resume.
        if (!string.IsNullOrEmpty(playableString))
        {
          // Malformed JSON or a factory failure is caught below and also returns null.
          var jobj = JObject.Parse(playableString);
          return _playableFactory.Build(jobj);
        }
      }
      catch (Exception ex)
      {
        Logger.Warning(this, "ResumeAsync exception caught: {0}", ex);
      }
      finally
      {
        _semaphore.Release();
      }

      return null;
    }

    /// <summary>
    /// Stores you last played playable so next time you resume, a player can resume appropriately
    /// </summary>
    public async Task StoreAsync(IPlayable playable)
    {
      try
      {
        await _semaphore.WaitAsync();

        // Storing null deletes the saved session, so the next restore finds nothing.
        if (playable != null)
        {
          // Compact formatting writes the JSON on one line; RestoreAsync parses it back with
          // JObject.Parse.
          await _serialiser.SaveAsync(PlaySessionFilename, playable.ToJson().ToString(Formatting.None));
        }
        else
        {
          await _serialiser.DeleteAsync(PlaySessionFilename, false);
        }
      }
      catch (Exception ex)
      {
        Logger.Error(this, "StoreAsync exception thrown: {0}", ex);
      }
      finally
      {
        _semaphore.Release();
      }
    }
  }
}
