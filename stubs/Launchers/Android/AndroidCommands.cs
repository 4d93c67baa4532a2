// The GUIDE's commands on the StandIn.Android host: `show` prints what the user sees (the top activity with its action bar
// and views, an open dialog or menu over it, toasts and notifications since the last `show`); view NAMEs are the views' id
// names (as in the app's Resource.Id) or their shown text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using StandIn.Android;
using StandIn.Xaml;

namespace StandIn.AndroidLauncher
{
    public sealed class AndroidCommands : ICommandHost
    {
        private readonly AndroidHost _host;
        private readonly List<string> _log = new List<string>();
        private Func<string, bool> _extra;

        public AndroidCommands(AndroidHost host)
        {
            _host = host;
        }

        public TimeSpan SettleIdle { get; set; } = TimeSpan.FromMilliseconds(300);

        public TimeSpan SettleMax { get; set; } = TimeSpan.FromSeconds(15);

        public bool IsRunning
        {
            get { return _host.IsRunning; }
        }

        /// <summary>Lines the host wrote (toasts, notifications, launches) that `show` has not printed yet.</summary>
        public void Record(string line)
        {
            lock (_log) _log.Add(line);
        }

        // ------------------------------------------------------------------ show

        public void Show(TextWriter output)
        {
            var activity = _host.TopActivity;
            if (activity == null)
            {
                output.WriteLine("(no activity)");
            }
            else
            {
                var title = ActionBarTitle(activity);
                output.WriteLine("activity: " + activity.GetType().Name + (string.IsNullOrEmpty(title) ? string.Empty : " \"" + title + "\""));
                Describe(activity.Window.DecorView, output, 1);
                var menu = VisibleMenu(activity);
                if (menu.Count > 0)
                {
                    output.WriteLine("menu:");
                    for (int i = 0; i < menu.Count; i++)
                    {
                        output.WriteLine("  [" + i + "] " + menu[i].TitleFormatted + (menu[i].IsEnabled ? string.Empty : " (disabled)") + (menu[i].IsActionViewExpanded ? " (open)" : string.Empty));
                        if (menu[i].IsActionViewExpanded && menu[i].ActionView != null)
                        {
                            // The item's open action view (a search box) goes by the item's id name.
                            var boxText = (menu[i].ActionView as ITypeable) != null ? ViewText.OwnText(menu[i].ActionView) ?? (menu[i].ActionView as global::Android.Support.V7.Widget.SearchView)?.Query : ViewText.OwnText(menu[i].ActionView);
                            output.WriteLine("    " + AndroidHost.Resources?.NameOfId(menu[i].ItemId) + ": " + boxText);
                            Describe(menu[i].ActionView, output, 3);
                        }
                    }
                }
            }

            foreach (var dialog in _host.OpenDialogs)
            {
                output.WriteLine("dialog:" + (string.IsNullOrEmpty(dialog.Title) ? string.Empty : " \"" + dialog.Title + "\""));
                Describe(dialog.Window.DecorView, output, 1);
            }

            foreach (var open in _host.OpenMenus)
            {
                output.WriteLine("popup menu:");
                int i = 0;
                foreach (var item in open.VisibleItems) output.WriteLine("  [" + (i++) + "] " + item.TitleFormatted);
            }

            List<string> lines;
            lock (_log)
            {
                lines = _log.ToList();
                _log.Clear();
            }
            foreach (var line in lines) output.WriteLine(line);
        }

        private static string ActionBarTitle(Activity activity)
        {
            var compat = activity as global::Android.Support.V7.App.AppCompatActivity;
            if (compat != null && compat.SupportActionBar != null && compat.SupportActionBar.IsShowing) return compat.SupportActionBar.Title;
            return activity.Title;
        }

        private static IList<IMenuItem> VisibleMenu(Activity activity)
        {
            try
            {
                return activity.GetOptionsMenu().VisibleItems.Cast<IMenuItem>().ToList();
            }
            catch (Exception)
            {
                return new List<IMenuItem>();
            }
        }

        private void Describe(View view, TextWriter output, int depth)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return;
            var name = AndroidHost.Resources?.NameOfId(view.Id);
            var text = ViewText.OwnText(view);
            bool printed = false;
            if (name != null || text != null)
            {
                var line = new string(' ', depth * 2) + (name ?? view.GetType().Name);
                if (text != null) line += ": " + text;
                if (!view.Enabled) line += " (disabled)";
                output.WriteLine(line);
                printed = true;
            }

            var group = view as ViewGroup;
            if (group == null) return;
            bool isList = view is AdapterView || view is RecyclerView;
            if (view is ViewPager pager)
            {
                output.WriteLine(new string(' ', (depth + 1) * 2) + "page " + pager.CurrentItem + (pager.Adapter != null ? " of " + pager.Adapter.Count : string.Empty));
            }

            int index = 0;
            foreach (var child in group.Children)
            {
                if (isList)
                {
                    if (child.Visibility != ViewStates.Visible) continue;
                    var itemText = ViewText.Collect(child);
                    output.WriteLine(new string(' ', (depth + 1) * 2) + "[" + (index++) + "] " + itemText);
                    continue;
                }
                Describe(child, output, printed ? depth + 1 : depth);
            }
        }

        // ------------------------------------------------------------------ finding views

        private IEnumerable<View> Roots()
        {
            var dialogs = _host.OpenDialogs;
            if (dialogs.Count > 0)
            {
                yield return dialogs[dialogs.Count - 1].Window.DecorView;
                yield break;
            }
            var activity = _host.TopActivity;
            if (activity != null)
            {
                yield return activity.Window.DecorView;
                // An options-menu item's action view that is open (a search box in the toolbar).
                foreach (var item in VisibleMenu(activity)) if (item.IsActionViewExpanded && item.ActionView != null) yield return item.ActionView;
            }
        }

        private static IEnumerable<View> All(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children)
                {
                    foreach (var descendant in All(child)) yield return descendant;
                }
            }
        }

        private View Find(string target)
        {
            var views = Roots().SelectMany(All).ToList();
            var byName = views.FirstOrDefault(v => string.Equals(AndroidHost.Resources?.NameOfId(v.Id), target, StringComparison.OrdinalIgnoreCase));
            if (byName != null) return byName;
            // An open action view of the options menu goes by its item's id name (the search box of item searchView).
            var activity = _host.TopActivity;
            if (activity != null)
            {
                var open = VisibleMenu(activity).FirstOrDefault(i => i.IsActionViewExpanded && i.ActionView != null && string.Equals(AndroidHost.Resources?.NameOfId(i.ItemId), target, StringComparison.OrdinalIgnoreCase));
                if (open != null) return open.ActionView;
            }
            var byText = views.FirstOrDefault(v => string.Equals(ViewText.OwnText(v)?.Trim(), target, StringComparison.OrdinalIgnoreCase));
            if (byText != null) return byText;
            return views.FirstOrDefault(v => ViewText.OwnText(v)?.IndexOf(target, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private View Require(string target)
        {
            var view = Find(target);
            if (view == null) throw new InvalidOperationException("no view named or showing \"" + target + "\"");
            return view;
        }

        // ------------------------------------------------------------------ commands

        public void Tap(string target)
        {
            var view = Find(target);
            if (view == null)
            {
                // Not on the page: an item of the options menu or an open popup menu with that title.
                if (TapMenuItem(target)) return;
                throw new InvalidOperationException("no view named or showing \"" + target + "\"");
            }

            // As a touch on a phone: a disabled view takes the tap and does nothing.
            if (!view.Enabled) return;

            if (view is CompoundButton compound && !compound.HasOnClickListeners)
            {
                compound.Toggle();
                return;
            }

            AdapterView list;
            var item = ListItems.ItemViewOf(view, out list);
            if (item != null)
            {
                ListItems.ClickItem(list, item);
                return;
            }

            // A view that does not handle clicks passes them to the nearest parent that does.
            var current = view;
            while (current != null && !current.HasOnClickListeners && current.Parent is View parent) current = parent;
            var clicked = current != null && current.HasOnClickListeners ? current : view;
            if (clicked.Enabled) clicked.PerformClick();
        }

        private bool TapMenuItem(string title)
        {
            var popup = _host.OpenMenus.LastOrDefault();
            if (popup != null)
            {
                var found = popup.VisibleItems.FirstOrDefault(i => string.Equals(i.TitleFormatted?.ToString(), title, StringComparison.OrdinalIgnoreCase));
                if (found != null && popup is ContextMenu contextMenu)
                {
                    contextMenu.Choose((MenuItem)found);
                    return true;
                }
            }

            var activity = _host.TopActivity;
            if (activity == null) return false;
            var menu = VisibleMenu(activity);
            var item = menu.FirstOrDefault(i => string.Equals(i.TitleFormatted?.ToString(), title, StringComparison.OrdinalIgnoreCase));
            if (item == null) return false;
            activity.OnMenuItemSelected(0, item);
            return true;
        }

        public void Type(string target, string text)
        {
            var view = Require(target);
            view.RequestFocus();
            if (view is ITypeable typeable)
            {
                typeable.Type(text);
                return;
            }
            if (view is TextView textView)
            {
                textView.Text = text;
                return;
            }
            throw new InvalidOperationException(target + " does not take text");
        }

        public void Pick(string target, int index)
        {
            var view = Require(target);
            switch (view)
            {
                case ViewPager pager:
                    pager.CurrentItem = index;
                    return;
                case Spinner spinner:
                    spinner.SetSelection(index);
                    return;
                case AdapterView list:
                    var child = list.Children.Where(c => c.Visibility == ViewStates.Visible).ElementAtOrDefault(index) ?? throw new InvalidOperationException(target + " has no item " + index);
                    ListItems.ClickItem(list, child);
                    return;
                case RecyclerView recycler:
                    var row = recycler.Children.Where(c => c.Visibility == ViewStates.Visible).ElementAtOrDefault(index) ?? throw new InvalidOperationException(target + " has no item " + index);
                    row.PerformClick();
                    return;
                case RadioGroup radios:
                    var radio = radios.Children.OfType<RadioButton>().ElementAtOrDefault(index) ?? throw new InvalidOperationException(target + " has no button " + index);
                    radio.Checked = true;
                    return;
            }
            throw new InvalidOperationException(target + " is not a list");
        }

        public void Menu(int index)
        {
            var activity = _host.TopActivity ?? throw new InvalidOperationException("no activity");
            var menu = VisibleMenu(activity);
            if (index < 0 || index >= menu.Count) throw new InvalidOperationException("the menu has no item " + index);
            if (!menu[index].IsEnabled) throw new InvalidOperationException("menu item " + index + " is disabled");
            bool handled = activity.OnMenuItemSelected(0, menu[index]);
            // As Android's menu does: an item with a collapsible action view (a search box) opens it when tapped.
            if (!handled && menu[index].ActionView != null && menu[index] is StandIn.Android.MenuItem standInItem && (standInItem.ShowAsAction & ShowAsAction.CollapseActionView) != 0) menu[index].ExpandActionView();
        }

        public void Back()
        {
            var popup = _host.OpenMenus.LastOrDefault();
            if (popup != null)
            {
                popup.Close();
                return;
            }
            _host.Back();
        }

        public void Open(string uri)
        {
            _host.Open(uri);
        }

        public void RunTask(string name, TextWriter output)
        {
            var parts = name.Split(new[] { ' ' }, 2);
            if (!_host.StartServiceByName(parts[0], parts.Length > 1 ? parts[1] : null)) throw new InvalidOperationException("the app has no service " + parts[0]);
        }

        public void Wait(TimeSpan time)
        {
            UiQueue.RunFor(time);
        }

        public void Settle()
        {
            UiQueue.Settle(SettleIdle, SettleMax);
        }

        /// <summary>Extra verbs the launcher adds (see Program).</summary>
        public void SetExtras(Func<string, bool> extra)
        {
            _extra = extra;
        }

        private readonly System.Collections.Concurrent.ConcurrentQueue<string> _serviceRequests = new System.Collections.Concurrent.ConcurrentQueue<string>();

        /// <summary>A request the music-service stand-in answered (the launcher's `requests` lists them).</summary>
        public void AddServiceRequest(string line)
        {
            _serviceRequests.Enqueue(line);
        }

        /// <summary>The requests answered since the last call.</summary>
        public System.Collections.Generic.List<string> TakeServiceRequests()
        {
            var lines = new System.Collections.Generic.List<string>();
            while (_serviceRequests.TryDequeue(out var line)) lines.Add(line);
            return lines;
        }

        public bool TryRunExtra(string verb, string argument, TextWriter output)
        {
            return Extras.Run(this, _host, verb, argument, output);
        }

        public void Quit()
        {
            _host.Kill();
        }

        internal View FindView(string target)
        {
            return Require(target);
        }
    }
}
