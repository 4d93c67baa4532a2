/*
 * Hands off to outside apps: the native media player, the store upgrade page, settings, or an
 * arbitrary URL.
 */
using System;

namespace Nokia.Music.Features.ClientSpecific
{
   public interface ITaskLauncher
   {
      void LaunchNativeMediaPlayer();
      void LaunchStoreForUpgrade();
      void LaunchSettings();
      void LaunchUrl(Uri url);
   }
}
