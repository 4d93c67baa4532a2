/*
 * Renders GoToMyMusicPlaceHolder items with the go-to template and anything else, null included,
 * with DefaultMyMusicTemplate.
 */
using Nokia.Entertainment.Music.Client.Models.MyMusic.Recent;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.DataTemplateSelectors
{
    internal sealed class MyMusicTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultMyMusicTemplate { get; set; }

        public DataTemplate GoToMyMusicTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // Type test only; a subclass of the placeholder also gets the go-to template.
            if (item is GoToMyMusicPlaceHolder)
            {
                return GoToMyMusicTemplate;
            }

            return DefaultMyMusicTemplate;
        }
    }
}
