// Stand-in for Windows Phone's Microsoft.Phone.Shell.ShellTileData.
namespace Microsoft.Phone.Shell
{
    public abstract class ShellTileData
    {
        public string Title { get; set; }

        internal virtual string Describe() => "Title=" + Title;
    }
}
