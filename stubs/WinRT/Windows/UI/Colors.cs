// Stand-in for Windows.UI.Xaml.Media.Colors. (Windows Runtime)
using System;
using Windows.UI;
namespace Windows.UI
{
    public sealed class Colors
    {
        public static Color Black => Color.FromArgb(255, 0, 0, 0);

        public static Color Blue => Color.FromArgb(255, 0, 0, 255);

        public static Color Brown => Color.FromArgb(255, 165, 42, 42);

        public static Color Cyan => Color.FromArgb(255, 0, 255, 255);

        public static Color DarkGray => Color.FromArgb(255, 169, 169, 169);

        public static Color Gray => Color.FromArgb(255, 128, 128, 128);

        public static Color Green => Color.FromArgb(255, 0, 128, 0);

        public static Color LightGray => Color.FromArgb(255, 211, 211, 211);

        public static Color Magenta => Color.FromArgb(255, 255, 0, 255);

        public static Color Orange => Color.FromArgb(255, 255, 165, 0);

        public static Color Purple => Color.FromArgb(255, 128, 0, 128);
        public static Color MediumPurple => Color.FromArgb(255, 147, 112, 219);

        public static Color Red => Color.FromArgb(255, 255, 0, 0);

        public static Color Transparent => Color.FromArgb(0, 255, 255, 255);

        public static Color White => Color.FromArgb(255, 255, 255, 255);

        public static Color Yellow => Color.FromArgb(255, 255, 255, 0);
    }
}
