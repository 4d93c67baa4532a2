// Stand-in support: converts values between types the way bindings and XAML do on the phone (the shared conversion with the
// phone's text forms).
using System;

namespace StandIn.WindowsPhone
{
    public static class ValueConversion
    {
        public static object ConvertTo(object value, Type type) => PhonePlatform.Instance.ConvertTo(value, type);
    }
}
