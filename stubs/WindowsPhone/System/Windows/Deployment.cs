// Stand-in for Silverlight's System.Windows.Deployment (Deployment.Current.Dispatcher: the UI thread's queue).
using System.Reflection;
using System.Threading;
using System.Windows.Threading;

namespace System.Windows
{
    public sealed class Deployment : DependencyObject
    {
        private static Deployment _current;
        private static readonly object Gate = new object();
        private readonly Dispatcher _dispatcher;

        private Deployment()
        {
            _dispatcher = new Dispatcher(Thread.CurrentThread);
        }

        /// <summary>The running application's deployment; the first thread that asks becomes the UI thread (the launcher takes it over).</summary>
        public static Deployment Current
        {
            get
            {
                if (_current != null) return _current;
                lock (Gate)
                {
                    return _current ??= new Deployment();
                }
            }
        }

        public new Dispatcher Dispatcher => _dispatcher;

        public string EntryPointAssembly => Assembly.GetEntryAssembly()?.GetName().Name;

        public string EntryPointType => Application.Current?.GetType().FullName;
    }
}
