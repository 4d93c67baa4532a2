/*
 * Defines a view model that adds nothing to BaseViewModel.
 */
namespace Nokia.Music.ViewModels.Radio
{
    public class MixesContainerViewModel : BaseViewModel
    {
        public MixesContainerViewModel()
        {
        }
    }
}
