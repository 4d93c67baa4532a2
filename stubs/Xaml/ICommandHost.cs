// Stand-in support: what a host's launcher adapter implements so the shared command loop can drive a program.
using System;
using System.IO;

namespace StandIn.Xaml
{
    public interface ICommandHost
    {
        /// <summary>False once the program has ended (last page left, app closed).</summary>
        bool IsRunning { get; }

        /// <summary>Writes the current page: its named elements, their texts, list items, menu.</summary>
        void Show(TextWriter output);

        /// <summary>Clicks the element with that name (or that text): its handler or bound command runs.</summary>
        void Tap(string target);

        void Type(string target, string text);

        void Pick(string target, int index);

        /// <summary>Invokes application bar / menu item number <paramref name="index"/> (0-based, as `show` lists them).</summary>
        void Menu(int index);

        void Back();

        /// <summary>Protocol or deep-link activation.</summary>
        void Open(string uri);

        /// <summary>Runs a background task/agent the program registered, as the OS would.</summary>
        void RunTask(string name, TextWriter output);

        /// <summary>Lets the program's own work (UI queue, timers) run for that long.</summary>
        void Wait(TimeSpan time);

        /// <summary>Lets pending work run after a command until the program is idle (bounded).</summary>
        void Settle();

        /// <summary>Host-specific extra commands; return false when the verb is unknown.</summary>
        bool TryRunExtra(string verb, string argument, TextWriter output);

        /// <summary>Ends the program as the OS does when the user leaves it.</summary>
        void Quit();
    }
}
