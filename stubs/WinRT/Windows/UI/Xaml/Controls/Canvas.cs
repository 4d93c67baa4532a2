// Stand-in for Windows.UI.Xaml.Controls.Canvas (Windows Runtime) (positions kept as attached values).
using System;
namespace Windows.UI.Xaml.Controls
{
    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty =
            DependencyProperty.RegisterAttached("Left", typeof(double), typeof(Canvas), new PropertyMetadata(0.0));

        public static readonly DependencyProperty TopProperty =
            DependencyProperty.RegisterAttached("Top", typeof(double), typeof(Canvas), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ZIndexProperty =
            DependencyProperty.RegisterAttached("ZIndex", typeof(int), typeof(Canvas), new PropertyMetadata(0));

        public static double GetLeft(UIElement element) => (double)element.GetValue(LeftProperty);

        public static void SetLeft(UIElement element, double length) => element.SetValue(LeftProperty, length);

        public static double GetTop(UIElement element) => (double)element.GetValue(TopProperty);

        public static void SetTop(UIElement element, double length) => element.SetValue(TopProperty, length);

        public static int GetZIndex(UIElement element) => (int)element.GetValue(ZIndexProperty);

        public static void SetZIndex(UIElement element, int value) => element.SetValue(ZIndexProperty, value);
    }
}
