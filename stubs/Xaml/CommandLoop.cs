// Stand-in support: the launcher command loop (show, tap, type, pick, menu, back, open, task, wait, until, quit) over stdin or a script file.
// `until SECONDS TEXT` lets the program work until TEXT shows on the page or has been written by it (standard output or
// error, since the loop began), at most SECONDS.
using System;
using System.Globalization;
using System.IO;

namespace StandIn.Xaml
{
    public static class CommandLoop
    {
        public const string Help =
            "commands: show | tap NAME | type NAME TEXT | pick NAME INDEX | menu INDEX | back | open URI | task NAME | wait SECONDS | until SECONDS TEXT | quit";

        /// <summary>Standard input, or the script file named by the first argument that is an existing file (echoing commands).</summary>
        public static TextReader OpenInput(string[] args, out bool echo)
        {
            echo = false;
            if (args != null)
            {
                foreach (var arg in args)
                {
                    if (!string.IsNullOrEmpty(arg) && !arg.StartsWith("-", StringComparison.Ordinal) && File.Exists(arg))
                    {
                        echo = true;
                        return new StreamReader(arg);
                    }
                }
            }
            echo = Console.IsInputRedirected;
            return Console.In;
        }

        /// <summary>Reads commands until quit, end of input or the program ends. Returns 0, or 1 if any command failed.</summary>
        public static int Run(ICommandHost host, TextReader input, TextWriter output, bool echo = false)
        {
            int failures = 0;
            var written = new WrittenText();
            Console.SetOut(written.Tee(Console.Out));
            Console.SetError(written.Tee(Console.Error));
            host.Settle();
            // Lines are read on another thread so the program's own work (UI queue, timers) goes on while the user types.
            var lines = new System.Collections.Concurrent.BlockingCollection<string>();
            var reader = new System.Threading.Thread(() =>
            {
                try
                {
                    string read;
                    while ((read = input.ReadLine()) != null) lines.Add(read);
                }
                catch (Exception)
                {
                }
                finally
                {
                    lines.CompleteAdding();
                }
            }) { IsBackground = true, Name = "command input" };
            reader.Start();
            while (host.IsRunning)
            {
                string line;
                if (!lines.TryTake(out line))
                {
                    if (lines.IsCompleted) break;
                    host.Wait(TimeSpan.FromMilliseconds(50));
                    continue;
                }
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal)) continue;
                if (echo) output.WriteLine("> " + line);
                int space = line.IndexOf(' ');
                string verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
                string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
                if (verb == "quit" || verb == "exit")
                {
                    host.Quit();
                    break;
                }
                try
                {
                    Execute(host, verb, rest, output, written);
                }
                catch (Exception ex)
                {
                    failures++;
                    var inner = ex is System.Reflection.TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                    output.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message);
                }
                output.Flush();
            }
            if (host.IsRunning) host.Quit(); // end of input ends the program as quit does
            output.Flush();
            return failures == 0 ? 0 : 1;
        }

        private static void Execute(ICommandHost host, string verb, string rest, TextWriter output, WrittenText written)
        {
            switch (verb)
            {
                case "show":
                    host.Show(output);
                    return;
                case "tap":
                    host.Tap(Unquote(Required(rest, "tap NAME")));
                    break;
                case "type":
                    {
                        string name = FirstToken(Required(rest, "type NAME TEXT"), out string text);
                        host.Type(name, Unquote(text));
                        break;
                    }
                case "pick":
                    {
                        Required(rest, "pick NAME INDEX");
                        int space = rest.LastIndexOf(' ');
                        if (space < 0) throw new ArgumentException("usage: pick NAME INDEX");
                        host.Pick(Unquote(rest.Substring(0, space).Trim()), int.Parse(rest.Substring(space + 1), CultureInfo.InvariantCulture));
                        break;
                    }
                case "menu":
                    host.Menu(int.Parse(Required(rest, "menu INDEX"), CultureInfo.InvariantCulture));
                    break;
                case "back":
                    host.Back();
                    break;
                case "open":
                    host.Open(Unquote(Required(rest, "open URI")));
                    break;
                case "task":
                    host.RunTask(Unquote(Required(rest, "task NAME")), output);
                    break;
                case "wait":
                    host.Wait(TimeSpan.FromSeconds(double.Parse(Required(rest, "wait SECONDS"), CultureInfo.InvariantCulture)));
                    output.WriteLine("ok");
                    return;
                case "until":
                    {
                        string seconds = FirstToken(Required(rest, "until SECONDS TEXT"), out string text);
                        text = Unquote(Required(text, "until SECONDS TEXT"));
                        var deadline = DateTime.UtcNow + TimeSpan.FromSeconds(double.Parse(seconds, CultureInfo.InvariantCulture));
                        while (!written.Contains(text) && !Shows(host, text))
                        {
                            if (DateTime.UtcNow >= deadline)
                            {
                                output.WriteLine("timeout: '" + text + "' did not show in " + seconds + " s");
                                return;
                            }
                            host.Wait(TimeSpan.FromMilliseconds(200));
                        }
                        output.WriteLine("ok");
                        return;
                    }
                case "help":
                    output.WriteLine(Help);
                    return;
                default:
                    if (!host.TryRunExtra(verb, rest, output)) output.WriteLine("unknown command '" + verb + "'; " + Help);
                    return;
            }
            host.Settle();
            output.WriteLine(host.IsRunning ? "ok" : "ended");
        }

        private static bool Shows(ICommandHost host, string text)
        {
            var page = new StringWriter();
            try
            {
                host.Show(page);
            }
            catch (Exception)
            {
                return false; // a page half built (navigation under way) shows nothing yet
            }
            return page.ToString().Contains(text);
        }

        private static string Required(string value, string usage)
        {
            if (string.IsNullOrWhiteSpace(value)) throw new ArgumentException("usage: " + usage);
            return value;
        }

        private static string FirstToken(string text, out string rest)
        {
            text = text.Trim();
            if (text.StartsWith("\"", StringComparison.Ordinal))
            {
                int end = text.IndexOf('"', 1);
                if (end > 0)
                {
                    rest = text.Substring(end + 1).Trim();
                    return text.Substring(1, end - 1);
                }
            }
            int space = text.IndexOf(' ');
            rest = space < 0 ? "" : text.Substring(space + 1);
            return space < 0 ? text : text.Substring(0, space);
        }

        private static string Unquote(string text)
        {
            text = text.Trim();
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"') return text.Substring(1, text.Length - 2);
            return text;
        }
    }
}
