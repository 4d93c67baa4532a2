using Nokia.Entertainment.Music.Client.Models.Application;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    internal interface IApplicationProgressControl
    {
        bool IsBusy { get; set; }
    }
}
