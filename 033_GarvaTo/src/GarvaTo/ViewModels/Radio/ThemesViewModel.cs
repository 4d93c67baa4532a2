/*
 * Adapts the shared mixes view model to the radio themes page. Its overrides match the genres view
 * model except for the navigation value, so recommended mixes stay off and the mini player stays
 * on.
 */
using GarvaTo.Features.Mixes;
using GarvaTo.Features.Environment;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.ViewModels.Mixes;
using GarvaTo.Navigation;

namespace GarvaTo.ViewModels.Radio
{
    public class ThemesViewModel : MixesViewModel
    {
        public ThemesViewModel(ICurrentStoreConfiguration storeConfig, IMixesModel mixesModel, IInitiatePlayback initiatePlayback, IMixGroupsModel mixGroupsModel)
            : base(storeConfig, mixesModel, initiatePlayback, mixGroupsModel)
        {
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.RadioThemes; }
        }

        public override bool ShowRecommendedMixes
        {
            get { return false; }
        }

        protected override bool SupportsMiniPlayer
        {
            get { return true; }
        }
    }
}
