// Stand-in for Cirrious.CrossCore.Platform.MvxTraceLevel (MvvmCross): trace severities.
namespace Cirrious.CrossCore.Platform
{
    public enum MvxTraceLevel
    {
        Diagnostic,
        Warning,
        Error,
    }
}
