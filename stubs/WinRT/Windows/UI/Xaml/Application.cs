// Stand-in for Windows.UI.Xaml.Application (Windows Runtime): Current, Resources, the activation
// entry points the OS calls (the launcher calls them through StandIn.WinRT.WinRtHost), Suspending,
// Resuming, UnhandledException, and LoadComponent reading the .xaml shipped with the build.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;

namespace Windows.UI.Xaml
{
    public class Application : StandIn.Xaml.Core.IXamlApplication
    {
        private ResourceDictionary _resources;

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

        public ApplicationTheme RequestedTheme { get; set; }

        /// <summary>Names registered by the application's own XAML (App.xaml).</summary>
        internal Dictionary<string, object> NameTable { get; } = new Dictionary<string, object>();

        Dictionary<string, object> StandIn.Xaml.Core.IXamlApplication.NameTable => NameTable;

        bool StandIn.Xaml.Core.IResourceScope.TryGetLocalResource(object key, out object value) => Resources.TryGetLocal(key, out value);

        bool StandIn.Xaml.Core.IXamlApplication.TryGetResource(object key, out object value) => Resources.TryGetValue(key, out value);

        bool StandIn.Xaml.Core.IXamlApplication.OfferUnhandledException(Exception exception) => RaiseUnhandledException(exception);

        public event SuspendingEventHandler Suspending;

        public event EventHandler<object> Resuming;

        public event UnhandledExceptionEventHandler UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            StandIn.WinRT.XamlLoader.LoadComponent(component, resourceLocator);
        }

        /// <summary>Ends the application; the host then stops.</summary>
        public void Exit()
        {
            StandIn.WinRT.WinRtHost.RequestExit();
        }

        protected virtual void OnLaunched(LaunchActivatedEventArgs args)
        {
        }

        protected virtual void OnActivated(IActivatedEventArgs args)
        {
        }

        protected virtual void OnFileActivated(FileActivatedEventArgs args)
        {
        }

        protected virtual void OnSearchActivated(SearchActivatedEventArgs args)
        {
        }

        /// <summary>Calls the entry point the OS calls for this kind of activation.</summary>
        internal void Activate(IActivatedEventArgs args)
        {
            switch (args)
            {
                case LaunchActivatedEventArgs launch:
                    OnLaunched(launch);
                    break;
                case FileActivatedEventArgs file:
                    OnFileActivated(file);
                    break;
                case SearchActivatedEventArgs search:
                    OnSearchActivated(search);
                    break;
                default:
                    OnActivated(args);
                    break;
            }
        }

        /// <summary>Raises Suspending; the task completes when every deferral taken is complete.</summary>
        internal Task RaiseSuspending()
        {
            var operation = new SuspendingOperation(DateTimeOffset.Now.AddSeconds(5));
            try
            {
                Suspending?.Invoke(this, new SuspendingEventArgs(operation));
            }
            finally
            {
                operation.Release();
            }

            return operation.Finished;
        }

        internal void RaiseResuming()
        {
            Resuming?.Invoke(this, null);
        }

        /// <summary>Offers an exception to the application's handler; true when it was handled.</summary>
        internal bool RaiseUnhandledException(Exception exception)
        {
            var handlers = UnhandledException;
            // One thrown by a handler itself (an async handler's, after an await, comes back here) is not offered to it
            // again, which would go on for ever: it stays unhandled.
            if (handlers != null && ThrownByHandler(exception, handlers)) return false;
            var args = new UnhandledExceptionEventArgs(exception);
            handlers?.Invoke(this, args);
            return args.Handled;
        }

        private static bool ThrownByHandler(Exception exception, UnhandledExceptionEventHandler handlers)
        {
            string trace = exception.StackTrace ?? string.Empty;
            foreach (var handler in handlers.GetInvocationList())
            {
                if (trace.Contains(handler.Method.DeclaringType.Name + "." + handler.Method.Name + "(")) return true;
            }
            return false;
        }
    }
}
