/*
 * Page view model with no behaviour beyond what BaseViewModel provides.
 */
namespace GarvaTo.ViewModels.Radio
{
    public class MixesContainerViewModel : BaseViewModel
    {
        public MixesContainerViewModel()
        {
        }
    }
}
