namespace GarvaTo.ViewModels.FTU
{
    /// <summary>
    /// The first-time tour: pages that introduce the app, shown by FtuTourView.
    /// </summary>
    public class FtuTourViewModel : BaseViewModel
    {
    }
}
