// Stand-in for Windows.UI.Xaml.Media.Animation.KeyTime. (Windows Runtime)
using System;
using System.Globalization;

namespace Windows.UI.Xaml.Media.Animation
{
    public struct KeyTime
    {
        private KeyTime(TimeSpan timeSpan)
        {
            TimeSpan = timeSpan;
        }

        public TimeSpan TimeSpan { get; }

        public static KeyTime FromTimeSpan(TimeSpan timeSpan) => new KeyTime(timeSpan);

        public static implicit operator KeyTime(TimeSpan timeSpan) => new KeyTime(timeSpan);

        internal static KeyTime FromXamlText(string text) => new KeyTime(TimeSpan.Parse(text, CultureInfo.InvariantCulture));
    }
}
