// Stand-in for Cirrious.MvvmCross.Plugins.WebBrowser.IMvxWebBrowserTask (MvvmCross): opens a page in the browser
// (implemented by the host part).
namespace Cirrious.MvvmCross.Plugins.WebBrowser
{
    public interface IMvxWebBrowserTask
    {
        void ShowWebPage(string url);
    }
}
