namespace Nokia.Media.MusicClient.Models.Diagnostics
{
    using Nokia.Media.AudioAgent.Core.Models.Version;
    using Nokia.Media.MusicClient.Translations;

    /// <summary>
    /// Diagnostics entry: the version of the app's assembly.
    /// </summary>
    public sealed class VersionDiagnosticsItem : DiagnosticsItemBase
    {
        private readonly IVersionModel _versionModel;

        public VersionDiagnosticsItem(IVersionModel versionModel)
        {
            _versionModel = versionModel;
        }

        public override string Key
        {
            get { return Resource.DiagnosticsItemKeyVersion; }
        }

        protected override void RefreshCore()
        {
            AddValue(Resource.DiagnosticsItemKeyVersion_Assembly, _versionModel.Version);
            Status = true;
            Complete = true;
        }
    }
}
