// Stand-in for Silverlight's System.Windows.Application: Current, Resources (with the phone theme), RootVisual, lifetime objects,
// LoadComponent reading the .xaml shipped with the build, resource streams, lifecycle events.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Interop;
using System.Windows.Resources;

namespace System.Windows
{
    public class Application : StandIn.Xaml.Core.IXamlApplication
    {
        private ResourceDictionary _resources;
        private UIElement _rootVisual;

        public Application()
        {
            Current = this;
            _resources = new ResourceDictionary { IncludesTheme = true };
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources
        {
            get => _resources;
            set
            {
                _resources = value ?? new ResourceDictionary();
                _resources.IncludesTheme = true;
            }
        }

        /// <summary>What the phone shows; setting it makes the tree live (templates applied, Loaded raised).</summary>
        public UIElement RootVisual
        {
            get => _rootVisual;
            set
            {
                if (ReferenceEquals(_rootVisual, value)) return;
                (_rootVisual as FrameworkElement)?.SetLive(false);
                _rootVisual = value;
                (_rootVisual as FrameworkElement)?.SetLive(true);
            }
        }

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public SilverlightHost Host { get; } = new SilverlightHost();

        /// <summary>Names registered by the application's own XAML (App.xaml).</summary>
        internal Dictionary<string, object> NameTable { get; } = new Dictionary<string, object>();

        Dictionary<string, object> StandIn.Xaml.Core.IXamlApplication.NameTable => NameTable;

        bool StandIn.Xaml.Core.IResourceScope.TryGetLocalResource(object key, out object value) => Resources.TryGetLocal(key, out value);

        bool StandIn.Xaml.Core.IXamlApplication.TryGetResource(object key, out object value) => Resources.TryGetValue(key, out value);

        bool StandIn.Xaml.Core.IXamlApplication.OfferUnhandledException(Exception exception) => RaiseUnhandledException(exception);

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public event StartupEventHandler Startup;

        public event EventHandler Exit;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            StandIn.WindowsPhone.XamlLoader.LoadComponent(component, resourceLocator);
        }

        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            var stream = StandIn.WindowsPhone.ResourceLocator.Open(uriResource);
            return stream == null ? null : new StreamResourceInfo(stream, StandIn.WindowsPhone.ResourceLocator.ContentTypeOf(uriResource));
        }

        public static StreamResourceInfo GetResourceStream(StreamResourceInfo zipPackageStreamResourceInfo, Uri uriResource)
        {
            return StandIn.WindowsPhone.ResourceLocator.OpenFromZip(zipPackageStreamResourceInfo, uriResource);
        }

        /// <summary>Ends the application (Windows Phone 8): Closing and Exit are raised by the host.</summary>
        public void Terminate()
        {
            StandIn.WindowsPhone.PhoneHost.RequestExit();
        }

        internal void RaiseStartup()
        {
            Startup?.Invoke(this, new StartupEventArgs());
        }

        internal void RaiseExit()
        {
            Exit?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Offers an exception to the application's handler; true when it was handled.</summary>
        internal bool RaiseUnhandledException(Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(exception, false);
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }
}
