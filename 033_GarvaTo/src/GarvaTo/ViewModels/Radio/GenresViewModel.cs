/*
 * Adapts the shared mixes view model to the radio genres page through three constant property
 * overrides, adding no state or logic of its own.
 */
using GarvaTo.Features.Environment;
using GarvaTo.Features.Mixes;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.ViewModels.Mixes;
using GarvaTo.Navigation;

namespace GarvaTo.ViewModels.Radio
{
    public class GenresViewModel : MixesViewModel
    {
        /// <summary>
        /// The four dependencies go unchanged to the base constructor, so this class has no setup
        /// of its own.
        /// </summary>
        public GenresViewModel(ICurrentStoreConfiguration storeConfig, IMixesModel mixesModel, IInitiatePlayback initiatePlayback, IMixGroupsModel mixGroupsModel)
            : base(storeConfig, mixesModel, initiatePlayback, mixGroupsModel)
        {
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.RadioGenres; }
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
