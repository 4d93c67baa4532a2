/*
 * Describes the running client. OsVersion and ModelName can be set, while the version,
 * identifiers, platform and the low-memory and background-process flags are read-only.
 */
using Nokia.Music.Types;

namespace GarvaTo.Features.ClientSpecific
{
  public interface IClientDetails
  {
    string Version { get; }

    string Identifier { get; }

    string UserAgent { get; }

    UserEventClientType ClientType { get; }

    string OsVersion { get; set; }

    string ModelName { get; set; }

    Platform Platform { get; }

    bool IsLowMemoryDevice { get; }

    bool IsBackgroundProcess { get; }
  }
}
