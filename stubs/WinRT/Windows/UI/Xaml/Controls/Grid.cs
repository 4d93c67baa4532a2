// Stand-in for Windows.UI.Xaml.Controls.Grid (Windows Runtime) (rows and columns kept as attached values; no layout).
using System;
namespace Windows.UI.Xaml.Controls
{
    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty =
            DependencyProperty.RegisterAttached("Row", typeof(int), typeof(Grid), new PropertyMetadata(0));

        public static readonly DependencyProperty ColumnProperty =
            DependencyProperty.RegisterAttached("Column", typeof(int), typeof(Grid), new PropertyMetadata(0));

        public static readonly DependencyProperty RowSpanProperty =
            DependencyProperty.RegisterAttached("RowSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));

        public static readonly DependencyProperty ColumnSpanProperty =
            DependencyProperty.RegisterAttached("ColumnSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));

        public static readonly DependencyProperty ShowGridLinesProperty =
            DependencyProperty.Register("ShowGridLines", typeof(bool), typeof(Grid), null);

        public RowDefinitionCollection RowDefinitions { get; } = new RowDefinitionCollection();

        public ColumnDefinitionCollection ColumnDefinitions { get; } = new ColumnDefinitionCollection();

        public bool ShowGridLines
        {
            get => (bool)GetValue(ShowGridLinesProperty);
            set => SetValue(ShowGridLinesProperty, value);
        }

        public static int GetRow(FrameworkElement element) => (int)element.GetValue(RowProperty);

        public static void SetRow(FrameworkElement element, int value) => element.SetValue(RowProperty, value);

        public static int GetColumn(FrameworkElement element) => (int)element.GetValue(ColumnProperty);

        public static void SetColumn(FrameworkElement element, int value) => element.SetValue(ColumnProperty, value);

        public static int GetRowSpan(FrameworkElement element) => (int)element.GetValue(RowSpanProperty);

        public static void SetRowSpan(FrameworkElement element, int value) => element.SetValue(RowSpanProperty, value);

        public static int GetColumnSpan(FrameworkElement element) => (int)element.GetValue(ColumnSpanProperty);

        public static void SetColumnSpan(FrameworkElement element, int value) => element.SetValue(ColumnSpanProperty, value);
    }
}
