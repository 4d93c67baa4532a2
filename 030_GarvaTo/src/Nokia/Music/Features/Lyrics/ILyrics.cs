/*
 * Lyrics state for playback. It is populated asynchronously from a LyricsRequest and the user's
 * sign-in state. It exposes the collection, the active line index, a LyricsState and the provider
 * name, and raises ActiveLyricUpdated. It can be cleared, enabled or disabled, and given a
 * serialiser.
 */
using Nokia.Music.Private.Serialisation;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Lyrics
{
   public interface ILyrics : INotifyPropertyChanged
   {
      ILyricCollection LyricCollection { get; }

      int ActiveLyricIndex { get; }

      LyricsState LyricsState { get; }

      void Clear();

      Task Populate(LyricsRequest request, bool isUserSignedIn);

      bool IsCurrentLoadedLyrics(LyricsRequest request, bool ignoreEntitlement);

      void SetEnabledState(bool enable);

      void EnableSerialisation(ISerialiser serialiser);

      string LyricsProvider { get; }

      event Action ActiveLyricUpdated;
   }
}
