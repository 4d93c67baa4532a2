/*
 * Launches the native media player, the store for an upgrade, the settings, or a given Uri.
 */
using System;

namespace GarvaTo.Features.ClientSpecific
{
  public interface ITaskLauncher
  {
    void LaunchNativeMediaPlayer();

    void LaunchStoreForUpgrade();

    void LaunchSettings();

    void LaunchUrl(Uri url);
  }
}
