// Stand-in support: the Windows 8 OS's part for a launcher: makes the launcher's thread the UI thread, starts the app
// (OnLaunched with a splash screen), activates it for search, files, protocols and tiles, runs its background tasks,
// suspends it on quit, and carries out the shared command loop's commands (show, tap, type, pick, menu, back, open,
// task, wait, quit, plus search/share/launch/suspend/select) on the window's current page.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using StandIn.Xaml;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Background;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;

namespace StandIn.WinRT
{
    public sealed class WinRtHost : ICommandHost
    {
        private static bool _exitRequested;
        private bool _running;
        private TextWriter _output;
        private ApplicationExecutionState _previousState = ApplicationExecutionState.NotRunning;

        public WinRtHost(TextWriter output = null)
        {
            _output = output;
            Current = this;
            Dispatcher.TakeOver();
            CoreDispatcher.UnhandledException = ReportUnhandled;
        }

        public static WinRtHost Current { get; private set; }

        /// <summary>Where the host writes events (unhandled exceptions, shares). (by default standard output as it is at the time)</summary>
        public TextWriter Output
        {
            get => _output ?? Console.Out;
            set => _output = value;
        }

        /// <summary>After each command, work runs until the UI queue has been quiet this long...</summary>
        public TimeSpan SettleIdle { get; set; } = TimeSpan.FromMilliseconds(300);

        /// <summary>...or this long has passed.</summary>
        public TimeSpan SettleMax { get; set; } = TimeSpan.FromSeconds(10);

        /// <summary>When set, an exception the application does not handle ends it; otherwise it is reported and the program goes on.</summary>
        public bool ExitOnUnhandledException { get; set; }

        public Application App { get; private set; }

        /// <summary>The app's own way back (what its pages' back button calls), set by the launcher; without one the frame goes back.</summary>
        public Action GoBack { get; set; }

        public bool IsRunning => _running && !_exitRequested;

        private static CoreDispatcher Dispatcher => Window.Current.Dispatcher;

        /// <summary>The frame that shows the pages: the window's content, or the first frame inside it.</summary>
        public Frame Frame => FindFrame(Window.Current.Content);

        public Page CurrentPage => Frame?.Content as Page;

        internal static void RequestExit() => _exitRequested = true;

        /// <summary>Offers an exception from the UI queue to Application.UnhandledException; reports it when nobody handles it.</summary>
        public static void ReportUnhandled(Exception exception)
        {
            if (StandIn.Xaml.Core.UnhandledExceptions.Report(Application.Current, exception) && Current != null && Current.ExitOnUnhandledException) _exitRequested = true;
        }

        /// <summary>Starts the application as Windows does: creates it on the UI thread, calls OnLaunched with the tile's
        /// <paramref name="arguments"/> and a splash screen, shows the window, and lets the UI queue settle.</summary>
        public void Launch(Func<Application> createApplication, string arguments = null)
        {
            App = createApplication();
            _running = true;
            Activate(new LaunchActivatedEventArgs(arguments, "App", _previousState, NewSplashScreen()));
        }

        private void Activate(IActivatedEventArgs args)
        {
            App.Activate(args);
            _previousState = ApplicationExecutionState.Running;
            Window.Current.Activate();
            Settle();
        }

        private static SplashScreen NewSplashScreen()
        {
            var bounds = Window.Current.Bounds;
            return new SplashScreen(new Rect((bounds.Width - 620) / 2, (bounds.Height - 300) / 2, 620, 300));
        }

        /// <summary>Runs the command loop over standard input or the script file given in <paramref name="args"/>.</summary>
        public int RunCommands(string[] args)
        {
            var input = CommandLoop.OpenInput(args, out bool echo);
            return CommandLoop.Run(this, input, Output, echo);
        }

        public void Settle() => Dispatcher.RunUntilIdle(SettleIdle, SettleMax);

        public void Wait(TimeSpan time) => Dispatcher.RunFor(time);

        public void Show(TextWriter output) => PageText.Write(this, output);

        public void Tap(string target)
        {
            var dialog = global::Windows.UI.Popups.MessageDialog.Open.LastOrDefault();
            if (dialog != null)
            {
                var command = dialog.Commands.FirstOrDefault(c => string.Equals(c.Label, target, StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidOperationException("The dialog has no button '" + target + "'.");
                dialog.Choose(command);
                return;
            }
            var settings = global::Windows.UI.ApplicationSettings.SettingsPane.OpenCommands;
            var setting = settings?.FirstOrDefault(c => string.Equals(c.Label, target, StringComparison.OrdinalIgnoreCase));
            if (setting != null)
            {
                global::Windows.UI.ApplicationSettings.SettingsPane.Invoke(setting);
                return;
            }
            var element = PageText.Find(this, target);
            if (element == null) throw new InvalidOperationException("Nothing named or showing '" + target + "' on this page.");
            TapElement(element, target);
        }

        private static void TapElement(UIElement element, string target)
        {
            if (element is Control control && !control.IsEnabled) throw new InvalidOperationException("'" + target + "' is disabled.");
            if (element is Control focusable && (element is TextBox || element is PasswordBox)) focusable.Focus(FocusState.Pointer);
            element.RaiseTap();
            if (element is ButtonBase button) button.PerformClick();
            else if (PageText.HyperlinkOf(element) is Windows.UI.Xaml.Documents.Hyperlink link) link.RaiseClick();
        }

        public void Type(string target, string text)
        {
            var element = PageText.Find(this, target) ?? throw new InvalidOperationException("Nothing named '" + target + "' on this page.");
            if (element is Control control)
            {
                if (!control.IsEnabled) throw new InvalidOperationException("'" + target + "' is disabled.");
                control.Focus(FocusState.Keyboard);
            }
            switch (element)
            {
                case TextBox box:
                    box.Text = text;
                    box.Select(text.Length, 0);
                    break;
                case PasswordBox password:
                    password.Password = text;
                    break;
                case global::Windows.UI.Xaml.Controls.Primitives.RangeBase range:
                    // A slider takes the value typed (the user drags it there).
                    range.Value = double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                    break;
                default:
                    var property = element.GetType().GetProperty("Text") ?? element.GetType().GetProperty("QueryText");
                    if (property == null || !property.CanWrite || property.PropertyType != typeof(string)) throw new InvalidOperationException("'" + target + "' takes no text.");
                    property.SetValue(element, text);
                    break;
            }
        }

        public void Pick(string target, int index)
        {
            var element = PageText.Find(this, target) ?? throw new InvalidOperationException("Nothing named '" + target + "' on this page.");
            if (element is ListViewBase list)
            {
                if (index < 0 || index >= list.Items.Count) throw new ArgumentOutOfRangeException(nameof(index), "'" + target + "' has " + list.Items.Count + " items.");
                list.ClickItem(index);
                return;
            }
            if (element is Selector selector)
            {
                if (index < -1 || index >= selector.Items.Count) throw new ArgumentOutOfRangeException(nameof(index), "'" + target + "' has " + selector.Items.Count + " items.");
                selector.Select(index);
                return;
            }
            var picker = PickerAdapters.Find(element);
            if (picker != null)
            {
                picker(index);
                return;
            }
            if (element is ItemsControl items)
            {
                if (index < 0 || index >= items.Containers.Count) throw new ArgumentOutOfRangeException(nameof(index), "'" + target + "' has " + items.Containers.Count + " items.");
                var container = items.Containers[index];
                var tappable = PageText.FirstTappable(container) ?? container;
                tappable.RaiseTap();
                if (tappable is ButtonBase button) button.PerformClick();
                return;
            }
            throw new InvalidOperationException("'" + target + "' is no list.");
        }

        public void Menu(int index)
        {
            var items = PageText.BarItems(this);
            if (index < 0 || index >= items.Count) throw new ArgumentOutOfRangeException(nameof(index), "The app bars have " + items.Count + " buttons.");
            TapElement(items[index], PageText.MenuText(items[index]));
        }

        /// <summary>Closes the top popup, else taps the page's own back button, else goes back the app's way (GoBack) or in the frame.</summary>
        public void Back()
        {
            var dialog = global::Windows.UI.Popups.MessageDialog.Open.LastOrDefault();
            if (dialog != null)
            {
                dialog.Cancel();
                return;
            }
            if (global::Windows.UI.ApplicationSettings.SettingsPane.OpenCommands != null)
            {
                global::Windows.UI.ApplicationSettings.SettingsPane.Close();
                return;
            }
            var open = PopupTracker.Open.LastOrDefault();
            if (open != null)
            {
                if (open.Child is SettingsFlyout flyout) flyout.PressBack();
                else if (!BackHandlers.TryClose(open)) open.IsOpen = false;
                return;
            }
            var page = CurrentPage;
            var backButton = page == null ? null : FindNamed(page, "backButton") as ButtonBase;
            if (backButton != null && backButton.Visibility == Visibility.Visible && backButton.IsEnabled)
            {
                TapElement(backButton, "backButton");
                return;
            }
            var frame = Frame ?? throw new InvalidOperationException("No frame.");
            if (!frame.CanGoBack) throw new InvalidOperationException("There is no page to go back to.");
            if (GoBack != null) GoBack();
            else frame.GoBack();
        }

        /// <summary>Activates the app for a file (an existing path) or a URI of its protocol.</summary>
        public void Open(string uri)
        {
            if (File.Exists(uri))
            {
                var file = StorageFile.GetFileFromPathAsync(Path.GetFullPath(uri)).AsTask().GetAwaiter().GetResult();
                Activate(new FileActivatedEventArgs(new List<IStorageItem> { file }, "open", _previousState, NewSplashScreen()));
                return;
            }
            Activate(new ProtocolActivatedEventArgs(new Uri(uri, UriKind.Absolute), _previousState, NewSplashScreen()));
        }

        public void RunTask(string name, TextWriter output)
        {
            var task = BackgroundTaskHost.RunAsync(name);
            Dispatcher.RunUntil(() => task.IsCompleted, TimeSpan.FromMinutes(2));
            if (!task.IsCompleted) throw new TimeoutException("Task '" + name + "' did not finish.");
            task.GetAwaiter().GetResult();
        }

        public bool TryRunExtra(string verb, string argument, TextWriter output)
        {
            switch (verb)
            {
                case "search":
                    Activate(new SearchActivatedEventArgs(argument, _previousState, NewSplashScreen()));
                    output.WriteLine("ok");
                    return true;
                case "settings":
                    global::Windows.UI.ApplicationSettings.SettingsPane.Show();
                    Settle();
                    output.WriteLine("ok");
                    return true;
                case "launch":
                    Activate(new LaunchActivatedEventArgs(argument, "App", _previousState, NewSplashScreen()));
                    output.WriteLine("ok");
                    return true;
                case "share":
                    Share(string.IsNullOrWhiteSpace(argument) ? "Mail" : argument.Trim(), output);
                    return true;
                case "select":
                    // The right-click (or swipe) on a list item: it selects the item rather than clicking it.
                    SelectItem(argument, output);
                    return true;
                case "suspend":
                    Suspend();
                    App.RaiseResuming();
                    Settle();
                    output.WriteLine("ok");
                    return true;
            }
            return false;
        }

        private void SelectItem(string argument, TextWriter output)
        {
            var parts = (argument ?? string.Empty).Trim().Split(' ');
            if (parts.Length != 2 || !int.TryParse(parts[1], out int index)) throw new InvalidOperationException("select NAME INDEX");
            var list = PageText.Find(this, parts[0]) as ListViewBase ?? throw new InvalidOperationException("No list named '" + parts[0] + "' on this page.");
            if (index < 0 || index >= list.Items.Count) throw new ArgumentOutOfRangeException(nameof(index), "'" + parts[0] + "' has " + list.Items.Count + " items.");
            list.SelectItem(index);
            Settle();
            output.WriteLine("ok");
        }

        private void Share(string target, TextWriter output)
        {
            var task = DataTransferManager.GetForCurrentView().ShareAsync(target);
            Dispatcher.RunUntil(() => task.IsCompleted, TimeSpan.FromSeconds(30));
            var request = task.GetAwaiter().GetResult();
            if (request == null)
            {
                output.WriteLine("nothing to share here");
                return;
            }
            if (request.FailureText != null)
            {
                output.WriteLine("share failed: " + request.FailureText);
                return;
            }
            var data = request.Data;
            output.WriteLine("shared to " + target + ": " + data.Properties.Title + (data.Properties.Description != null ? " - " + data.Properties.Description : "")
                + (data.Text != null ? " | " + data.Text : "") + (data.Uri != null ? " | " + data.Uri : ""));
            Settle();
        }

        /// <summary>Raises Suspending and runs the UI queue until every deferral is complete (at most 5 seconds, as Windows allows).</summary>
        private void Suspend()
        {
            var suspended = App.RaiseSuspending();
            Dispatcher.RunUntil(() => suspended.IsCompleted, TimeSpan.FromSeconds(5));
            _previousState = ApplicationExecutionState.Suspended;
        }

        public void Quit()
        {
            if (!_running) return;
            try
            {
                if (App != null) Suspend();
                Window.Current.Close();
                Dispatcher.RunUntilIdle(TimeSpan.FromMilliseconds(50), TimeSpan.FromSeconds(2));
            }
            finally
            {
                _running = false;
            }
        }

        private static Frame FindFrame(UIElement root)
        {
            if (root == null) return null;
            if (root is Frame frame) return frame;
            foreach (var child in root.VisualChildren)
            {
                var found = FindFrame(child);
                if (found != null) return found;
            }
            return null;
        }

        private static UIElement FindNamed(UIElement root, string name)
        {
            if (root is FrameworkElement element && string.Equals(element.Name, name, StringComparison.OrdinalIgnoreCase)) return root;
            foreach (var child in root.VisualChildren)
            {
                var found = FindNamed(child, name);
                if (found != null) return found;
            }
            return null;
        }
    }
}
