// Stand-in for Silverlight's System.ComponentModel.DesignerProperties (never in a designer here).
using System.Windows;

namespace System.ComponentModel
{
    public static class DesignerProperties
    {
        public static bool IsInDesignTool => false;

        public static bool GetIsInDesignMode(DependencyObject element) => false;
    }
}
