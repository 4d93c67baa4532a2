// Stand-in for the WinRTXamlToolkit.Tools namespace: the project imports it but calls nothing in it;
// this type gives the namespace a member.
namespace WinRTXamlToolkit.Tools
{
    public static class StandInNamespace
    {
    }
}
