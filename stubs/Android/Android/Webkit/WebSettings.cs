// Stand-in for android.webkit.WebSettings.
namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }

        public bool DomStorageEnabled { get; set; }

        public bool LoadWithOverviewMode { get; set; }

        public bool UseWideViewPort { get; set; }

        public bool BuiltInZoomControls { get; set; }

        public bool SaveFormData { get; set; }

        public string UserAgentString { get; set; } = "Mozilla/5.0 (Linux; Android 5.1; StandIn) AppleWebKit/537.36";

        public void SetSupportZoom(bool support)
        {
        }
    }
}
