// Stand-in support: a view that tells the launcher's `show` what it shows (e.g. a stand-in web view's page).
namespace StandIn.Android
{
    public interface IDescribedView
    {
        string Describe();
    }
}
