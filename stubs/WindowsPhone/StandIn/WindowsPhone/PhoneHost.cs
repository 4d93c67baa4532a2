// Stand-in support: the phone OS's part for a launcher: owns the UI thread, starts the app (Launching, first page from
// WMAppManifest.xml), answers message boxes, records launched tasks, runs registered background tasks, and carries out the
// shared command loop's commands (show, tap, type, pick, menu, back, open, task, wait, quit) on the current page.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using StandIn.Xaml;

namespace StandIn.WindowsPhone
{
    public sealed class PhoneHost : ICommandHost
    {
        private static readonly Queue<MessageBoxResult> Answers = new Queue<MessageBoxResult>();
        private static readonly List<string> Launches = new List<string>();
        private static PhoneApplicationFrame _registeredFrame;
        private static bool _exitRequested;
        private readonly Dictionary<string, Func<Task>> _tasks = new Dictionary<string, Func<Task>>(StringComparer.OrdinalIgnoreCase);
        private bool _running;
        private TextWriter _output;

        public PhoneHost(TextWriter output = null)
        {
            _output = output;
            Current = this;
            Deployment.Current.Dispatcher.TakeOver();
            // On the phone an app's relative paths (XElement.Load("WMAppManifest.xml")) start in its install folder.
            LaunchDirectory = Environment.CurrentDirectory;
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        }

        /// <summary>The directory the launcher was started in (script paths are relative to it).</summary>
        public string LaunchDirectory { get; }

        /// <summary>Runs the UI queue's ready work on the calling thread (which becomes the UI thread), for code driven without a
        /// launcher (tests).</summary>
        public static void RunPendingUiWork()
        {
            var dispatcher = Deployment.Current.Dispatcher;
            if (!dispatcher.CheckAccess()) dispatcher.TakeOver();
            dispatcher.RunPending();
        }

        public static PhoneHost Current { get; private set; }

        /// <summary>Where the host writes events (message boxes, launched tasks, unhandled exceptions). (by default standard output as it is at the time)</summary>
        public TextWriter Output
        {
            get => _output ?? Console.Out;
            set => _output = value;
        }

        /// <summary>After each command, work runs until the UI queue has been quiet this long...</summary>
        public TimeSpan SettleIdle { get; set; } = TimeSpan.FromMilliseconds(300);

        /// <summary>...or this long has passed.</summary>
        public TimeSpan SettleMax { get; set; } = TimeSpan.FromSeconds(10);

        /// <summary>When set, an exception the application does not handle ends it (as on the phone); otherwise it is reported and the
        /// program goes on.</summary>
        public bool ExitOnUnhandledException { get; set; }

        public Application App { get; private set; }

        /// <summary>The frame the host navigates (the application's first PhoneApplicationFrame, or its RootVisual).</summary>
        public PhoneApplicationFrame Frame => _registeredFrame ?? App?.RootVisual as PhoneApplicationFrame;

        public bool IsRunning => _running && !_exitRequested;

        /// <summary>Launcher tasks (WebBrowserTask, EmailComposeTask...) shown so far.</summary>
        public static IReadOnlyList<string> LaunchedTasks
        {
            get
            {
                lock (Launches) return Launches.ToArray();
            }
        }

        /// <summary>Queues the answer the next MessageBox.Show (or CustomMessageBox) gets.</summary>
        public static void AnswerNextMessageBox(MessageBoxResult result)
        {
            lock (Answers) Answers.Enqueue(result);
        }

        internal static MessageBoxResult NextMessageBoxAnswer(MessageBoxButton button)
        {
            lock (Answers)
            {
                if (Answers.Count > 0) return Answers.Dequeue();
            }
            return MessageBoxResult.OK;
        }

        /// <summary>Records a launcher task as shown (the phone would leave the app for it).</summary>
        public static void RecordLaunch(string task, string details)
        {
            string line = task + (string.IsNullOrEmpty(details) ? "" : " " + details);
            lock (Launches) Launches.Add(line);
            WriteEvent("launched", line);
        }

        public static void WriteEvent(string kind, string text)
        {
            var output = Current?.Output ?? Console.Out;
            output.WriteLine("[" + kind + "] " + text);
        }

        internal static void RegisterFrame(PhoneApplicationFrame frame)
        {
            if (_registeredFrame == null) _registeredFrame = frame;
        }

        internal static void RequestExit() => _exitRequested = true;

        /// <summary>Offers an exception from the UI queue to Application.UnhandledException; reports it when nobody handles it.</summary>
        public static void ReportUnhandled(Exception exception)
        {
            if (StandIn.Xaml.Core.UnhandledExceptions.Report(Application.Current, exception) && Current != null && Current.ExitOnUnhandledException) _exitRequested = true;
        }

        /// <summary>Registers a background task/agent the `task NAME` command runs.</summary>
        public void RegisterTask(string name, Func<Task> run) => _tasks[name] = run;

        /// <summary>Runs `task NAME` for names not registered by RegisterTask (e.g. the OS's background task host).</summary>
        public Func<string, Task> TaskResolver { get; set; }

        public void RegisterTask(string name, Action run) => _tasks[name] = () =>
        {
            run();
            return Task.CompletedTask;
        };

        /// <summary>Starts the application as the phone does: creates it, starts its lifetime objects, raises Startup and Launching,
        /// navigates its frame to <paramref name="firstPage"/> (default: WMAppManifest.xml's NavigationPage), and lets the UI queue settle.</summary>
        public void Launch(Func<Application> createApplication, Uri firstPage = null)
        {
            App = createApplication();
            _running = true;
            var context = new ApplicationServiceContext();
            foreach (var service in App.ApplicationLifetimeObjects.OfType<IApplicationService>()) service.StartService(context);
            foreach (var aware in App.ApplicationLifetimeObjects.OfType<IApplicationLifetimeAware>()) aware.Starting();
            App.RaiseStartup();
            foreach (var aware in App.ApplicationLifetimeObjects.OfType<IApplicationLifetimeAware>()) aware.Started();
            PhoneApplicationService.Current?.RaiseLaunching();
            var frame = Frame ?? throw new InvalidOperationException("The application made no PhoneApplicationFrame to navigate.");
            frame.Navigate(firstPage ?? ReadManifestFirstPage());
            Settle();
        }

        /// <summary>The first page WMAppManifest.xml names (DefaultTask NavigationPage), looked up next to the program.</summary>
        public static Uri ReadManifestFirstPage(string manifestPath = null)
        {
            manifestPath ??= ResourceLocator.ResolveCaseInsensitive(AppContext.BaseDirectory, "WMAppManifest.xml")
                ?? ResourceLocator.ResolveCaseInsensitive(AppContext.BaseDirectory, "Properties/WMAppManifest.xml");
            if (manifestPath == null) throw new FileNotFoundException("WMAppManifest.xml was not found next to the program.");
            var document = XDocument.Load(manifestPath);
            var task = document.Descendants().FirstOrDefault(e => e.Name.LocalName == "DefaultTask");
            string page = (string)task?.Attribute("NavigationPage") ?? throw new InvalidDataException("WMAppManifest.xml names no DefaultTask NavigationPage.");
            return new Uri(page.StartsWith("/") ? page : "/" + page, UriKind.Relative);
        }

        /// <summary>Runs the command loop over standard input or the script file given in <paramref name="args"/>.</summary>
        public int RunCommands(string[] args)
        {
            var resolved = (args ?? new string[0]).Select(a => !string.IsNullOrEmpty(a) && !a.StartsWith("-") && !Path.IsPathRooted(a) && File.Exists(Path.Combine(LaunchDirectory, a)) ? Path.Combine(LaunchDirectory, a) : a).ToArray();
            var input = CommandLoop.OpenInput(resolved, out bool echo);
            return CommandLoop.Run(this, input, Output, echo);
        }

        public void Settle() => Deployment.Current.Dispatcher.RunUntilIdle(SettleIdle, SettleMax);

        public void Wait(TimeSpan time) => Deployment.Current.Dispatcher.RunFor(time);

        public PhoneApplicationPage CurrentPage => Frame?.Content as PhoneApplicationPage;

        public void Show(TextWriter output) => PageText.Write(this, output);

        public void Tap(string target)
        {
            var element = PageText.Find(this, target, out var barItem);
            if (barItem != null)
            {
                InvokeBarItem(barItem);
                return;
            }
            if (element == null) throw new InvalidOperationException("Nothing named or showing '" + target + "' on this page.");
            if (element is Control control && !control.IsEnabled) throw new InvalidOperationException("'" + target + "' is disabled.");
            if (element is Control focusable && (element is TextBox || element is PasswordBox)) focusable.Focus();
            element.RaiseTap();
            if (element is ButtonBase button) button.PerformClick();
            else if (PageText.HyperlinkOf(element) is System.Windows.Documents.Hyperlink link) link.RaiseClick();
        }

        public void Type(string target, string text)
        {
            var element = PageText.Find(this, target, out _) ?? throw new InvalidOperationException("Nothing named '" + target + "' on this page.");
            if (element is Control control)
            {
                if (!control.IsEnabled) throw new InvalidOperationException("'" + target + "' is disabled.");
                control.Focus();
            }
            switch (element)
            {
                case ITypeable typeable:
                    typeable.TypeText(text);
                    break;
                case TextBox box:
                    box.Text = text;
                    box.Select(text.Length, 0);
                    break;
                case PasswordBox password:
                    password.Password = text;
                    break;
                default:
                    var property = element.GetType().GetProperty("Text");
                    if (property == null || !property.CanWrite || property.PropertyType != typeof(string)) throw new InvalidOperationException("'" + target + "' takes no text.");
                    property.SetValue(element, text);
                    break;
            }
        }

        public void Pick(string target, int index)
        {
            var element = PageText.Find(this, target, out _) ?? throw new InvalidOperationException("Nothing named '" + target + "' on this page.");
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
            if (index < 0 || index >= items.Count) throw new ArgumentOutOfRangeException(nameof(index), "The application bar has " + items.Count + " items.");
            InvokeBarItem(items[index]);
        }

        private static void InvokeBarItem(IApplicationBarMenuItem item)
        {
            if (!item.IsEnabled) throw new InvalidOperationException("'" + item.Text + "' is disabled.");
            if (item is ApplicationBarIconButton button) button.RaiseClick();
            else if (item is ApplicationBarMenuItem menuItem) menuItem.RaiseClick();
            else throw new InvalidOperationException("Application bar item " + item.GetType().Name + " cannot be invoked.");
        }

        public void Back()
        {
            var open = PopupTracker.Open.LastOrDefault();
            if (open != null && BackHandlers.TryClose(open)) return;
            var frame = Frame ?? throw new InvalidOperationException("No frame.");
            if (!frame.PressBack()) Quit();
        }

        public void Open(string uri)
        {
            var frame = Frame ?? throw new InvalidOperationException("No frame.");
            Uri target;
            if (uri.StartsWith("/", StringComparison.Ordinal))
            {
                target = new Uri(uri, UriKind.Relative);
            }
            else
            {
                // Protocol activation: the phone starts the app at /Protocol?encodedLaunchUri=... for the app's UriMapper to map.
                target = new Uri("/Protocol?encodedLaunchUri=" + Uri.EscapeDataString(uri), UriKind.Relative);
            }
            frame.Navigate(target);
        }

        public void RunTask(string name, TextWriter output)
        {
            if (!_tasks.TryGetValue(name, out var run) && TaskResolver != null)
            {
                run = () => TaskResolver(name);
            }
            if (run == null)
            {
                throw new InvalidOperationException("No background task '" + name + "'; registered: " + (_tasks.Count == 0 ? "none" : string.Join(", ", _tasks.Keys)));
            }
            var task = run();
            var dispatcher = Deployment.Current.Dispatcher;
            dispatcher.RunUntil(() => task.IsCompleted, TimeSpan.FromMinutes(2));
            if (!task.IsCompleted) throw new TimeoutException("Task '" + name + "' did not finish.");
            task.GetAwaiter().GetResult();
        }

        public bool TryRunExtra(string verb, string argument, TextWriter output)
        {
            switch (verb)
            {
                case "answer":
                    AnswerNextMessageBox((MessageBoxResult)Enum.Parse(typeof(MessageBoxResult), argument, true));
                    output.WriteLine("ok");
                    return true;
                case "hold":
                    {
                        var element = PageText.Find(this, argument.Trim(), out _) ?? throw new InvalidOperationException("Nothing named or showing '" + argument + "' on this page.");
                        element.RaiseHold();
                        Settle();
                        output.WriteLine("ok");
                        return true;
                    }
                case "enter":
                    {
                        var element = PageText.Find(this, argument.Trim(), out _) ?? throw new InvalidOperationException("Nothing named '" + argument + "' on this page.");
                        element.RaiseKey(System.Windows.Input.Key.Enter, true);
                        element.RaiseKey(System.Windows.Input.Key.Enter, false);
                        Settle();
                        output.WriteLine("ok");
                        return true;
                    }
                case "tasks":
                    foreach (var line in LaunchedTasks) output.WriteLine(line);
                    return true;
                case "deactivate":
                    PhoneApplicationService.Current?.RaiseDeactivated();
                    IsolatedStorageSettings.SaveIfLoaded();
                    PhoneApplicationService.Current?.RaiseActivated(true);
                    Settle();
                    output.WriteLine("ok");
                    return true;
            }
            return false;
        }

        public void Quit()
        {
            if (!_running) return;
            try
            {
                PhoneApplicationService.Current?.RaiseClosing();
                foreach (var aware in App?.ApplicationLifetimeObjects.OfType<IApplicationLifetimeAware>() ?? Enumerable.Empty<IApplicationLifetimeAware>()) aware.Exiting();
                App?.RaiseExit();
                foreach (var aware in App?.ApplicationLifetimeObjects.OfType<IApplicationLifetimeAware>() ?? Enumerable.Empty<IApplicationLifetimeAware>()) aware.Exited();
                foreach (var service in App?.ApplicationLifetimeObjects.OfType<IApplicationService>() ?? Enumerable.Empty<IApplicationService>()) service.StopService();
                Deployment.Current.Dispatcher.RunPending();
                IsolatedStorageSettings.SaveIfLoaded();
            }
            finally
            {
                _running = false;
            }
        }
    }
}
