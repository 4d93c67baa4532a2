// Stand-in for Windows.UI.Xaml.PropertyPath. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public sealed class PropertyPath
    {
        public PropertyPath(string path, params object[] pathParameters)
        {
            Path = path ?? "";
            PathParameters = pathParameters;
        }

        public PropertyPath(object parameter)
        {
            if (parameter is DependencyProperty dp)
            {
                Property = dp;
                Path = dp.Name;
            }
            else
            {
                Path = parameter?.ToString() ?? "";
            }
        }

        public string Path { get; }

        internal object[] PathParameters { get; }

        internal DependencyProperty Property { get; }

        public override string ToString() => Path;
    }
}
