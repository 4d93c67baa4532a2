/*
 * Keeps ClientSharedSettings in one serialised file: Get reads it or falls back to defaults,
 * GetAndUpdate reads, applies a caller's change and writes the result back, and Initialize applies
 * a first-run change only if no file existed when the provider was built.
 */
using System;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.Models
{
    public class ClientSharedSettingsProvider : IClientSharedSettingsProvider
    {
        private const string ClientSharedSettingFilename = "ClientSharedSettings";

        private readonly bool _requiresInitialize;
        private readonly ISerialiser _serialiser;

        public ClientSharedSettingsProvider(ISerialiser serialiser)
        {
            _serialiser = serialiser;
            // Checked once here; later writes do not clear it, so Initialize on this instance runs
            // its action each time it is called.
            _requiresInitialize = ReadFromFile() == null;
        }

        public ClientSharedSettings Get()
        {
            return ReadFromFile() ?? new ClientSharedSettings
            {
                SecondaryRecordingLevel = true
            };
        }

        public void GetAndUpdate(Action<ClientSharedSettings> updateClientSharedSettings)
        {
            ClientSharedSettings sharedSettings = Get();
            updateClientSharedSettings.Invoke(sharedSettings);

            _serialiser.Serialise(ClientSharedSettingFilename, sharedSettings);
        }

        public void Initialize(Action<ClientSharedSettings> initializeClientSharedSettings)
        {
            if (_requiresInitialize)
            {
                GetAndUpdate(initializeClientSharedSettings);
            }
        }

        private ClientSharedSettings ReadFromFile()
        {
            return _serialiser.Deserialize<ClientSharedSettings>(ClientSharedSettingFilename);
        }
    }
}
