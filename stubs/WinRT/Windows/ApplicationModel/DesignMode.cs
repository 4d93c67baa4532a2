// Stand-in for Windows.ApplicationModel.DesignMode (Windows Runtime): the app always runs for real here, never in a designer.
namespace Windows.ApplicationModel
{
    public static class DesignMode
    {
        public static bool DesignModeEnabled => false;
    }
}
