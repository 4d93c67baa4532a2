// Stand-in support: converts values between types the way bindings and XAML do on Windows Runtime (the shared conversion with
// its text forms).
using System;

namespace StandIn.WinRT
{
    public static class ValueConversion
    {
        public static object ConvertTo(object value, Type type) => WinRtPlatform.Instance.ConvertTo(value, type);
    }
}
