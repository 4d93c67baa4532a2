// Stand-in for Silverlight's System.Windows.Interop.SilverlightHost as Application.Host (screen size and settings).
namespace System.Windows.Interop
{
    public sealed class SilverlightHost
    {
        public Content Content { get; } = new Content();

        public Settings Settings { get; } = new Settings();
    }
}
