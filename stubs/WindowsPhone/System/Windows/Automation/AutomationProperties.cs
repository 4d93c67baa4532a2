// Stand-in for Silverlight's System.Windows.Automation.AutomationProperties.
namespace System.Windows.Automation
{
    public static class AutomationProperties
    {
        public static readonly DependencyProperty NameProperty =
            DependencyProperty.RegisterAttached("Name", typeof(string), typeof(AutomationProperties), null);

        public static readonly DependencyProperty AutomationIdProperty =
            DependencyProperty.RegisterAttached("AutomationId", typeof(string), typeof(AutomationProperties), null);

        public static string GetName(DependencyObject element) => (string)element.GetValue(NameProperty);

        public static void SetName(DependencyObject element, string value) => element.SetValue(NameProperty, value);

        public static string GetAutomationId(DependencyObject element) => (string)element.GetValue(AutomationIdProperty);

        public static void SetAutomationId(DependencyObject element, string value) => element.SetValue(AutomationIdProperty, value);
    }
}
