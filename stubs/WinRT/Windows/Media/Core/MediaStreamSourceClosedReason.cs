// Stand-in for Windows.Media.Core.MediaStreamSourceClosedReason (Windows Runtime). The project imports
// Windows.Media.Core but calls nothing in it; this type gives the namespace a member.
namespace Windows.Media.Core
{
    public enum MediaStreamSourceClosedReason
    {
        Done = 0,
        UnknownError = 1,
        AppReportedError = 2,
    }
}
