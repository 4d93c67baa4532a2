// Stand-in support: lets the Windows Phone and WinRT stand-ins use the shared element model's internal members (StandIn.Xaml.Core).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Stubs.WindowsPhone")]
[assembly: InternalsVisibleTo("Stubs.WinRT")]
