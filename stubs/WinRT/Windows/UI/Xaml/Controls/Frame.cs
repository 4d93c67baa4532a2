// Stand-in for Windows.UI.Xaml.Controls.Frame (Windows Runtime): page navigation by page type (done
// at once, as Navigate returns after the new page is shown), a back stack that keeps the page
// types and parameters (and cached page instances, per NavigationCacheMode), and the navigation
// state text GetNavigationState/SetNavigationState use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Controls
{
    public class Frame : ContentControl
    {
        private readonly List<Entry> backStack = new List<Entry>();
        private readonly List<Entry> forwardStack = new List<Entry>();
        private readonly Dictionary<Type, Page> cache = new Dictionary<Type, Page>();
        private Entry current;

        public event NavigatedEventHandler Navigated;

        public event NavigatingCancelEventHandler Navigating;

        public event NavigationFailedEventHandler NavigationFailed;

        public event NavigatedEventHandler NavigationStopped;

        public bool CanGoBack
        {
            get { return this.backStack.Count > 0; }
        }

        public bool CanGoForward
        {
            get { return this.forwardStack.Count > 0; }
        }

        public int BackStackDepth
        {
            get { return this.backStack.Count; }
        }

        public int CacheSize { get; set; } = 10;

        public Type CurrentSourcePageType
        {
            get { return this.current != null ? this.current.PageType : null; }
        }

        public Type SourcePageType
        {
            get { return this.CurrentSourcePageType; }
            set { this.Navigate(value); }
        }

        public bool Navigate(Type sourcePageType)
        {
            return this.Navigate(sourcePageType, null);
        }

        public bool Navigate(Type sourcePageType, object parameter)
        {
            if (sourcePageType == null)
            {
                throw new ArgumentNullException("sourcePageType");
            }

            return this.Run(new Entry(sourcePageType, parameter), NavigationMode.New);
        }

        public void GoBack()
        {
            if (!this.CanGoBack)
            {
                throw new InvalidOperationException("The frame has no page to go back to.");
            }

            this.Run(this.backStack[this.backStack.Count - 1], NavigationMode.Back);
        }

        public void GoForward()
        {
            if (!this.CanGoForward)
            {
                throw new InvalidOperationException("The frame has no page to go forward to.");
            }

            this.Run(this.forwardStack[this.forwardStack.Count - 1], NavigationMode.Forward);
        }

        /// <summary>The page types and parameters of the back stack and current page, as text.</summary>
        public string GetNavigationState()
        {
            var entries = this.backStack.Concat(this.current != null ? new[] { this.current } : new Entry[0])
                .Select(e => new SavedEntry { Type = e.PageType.AssemblyQualifiedName, Parameter = e.Parameter == null ? null : Convert.ToString(e.Parameter, global::System.Globalization.CultureInfo.InvariantCulture) })
                .ToList();
            return JsonSerializer.Serialize(entries);
        }

        /// <summary>Puts back a state from GetNavigationState: the back stack is replaced and the current page made anew.</summary>
        public void SetNavigationState(string navigationState)
        {
            var saved = JsonSerializer.Deserialize<List<SavedEntry>>(navigationState ?? "[]") ?? new List<SavedEntry>();
            var entries = saved.Select(s => new Entry(Type.GetType(s.Type, true), s.Parameter)).ToList();
            var oldPage = this.Content as Page;
            var last = entries.LastOrDefault();
            if (oldPage != null)
            {
                oldPage.CallNavigatedFrom(new NavigationEventArgs(null, NavigationMode.Refresh, last != null ? last.Parameter : null, last != null ? last.PageType : null));
                oldPage.Frame = null;
            }

            this.backStack.Clear();
            this.forwardStack.Clear();
            this.cache.Clear();
            this.current = null;
            if (last == null)
            {
                this.Content = null;
                return;
            }

            this.backStack.AddRange(entries.Take(entries.Count - 1));
            var page = this.CreatePage(last.PageType);
            this.Show(last, page, NavigationMode.Refresh);
        }

        private bool Run(Entry target, NavigationMode mode)
        {
            var oldPage = this.Content as Page;
            var navigating = new NavigatingCancelEventArgs(mode, target.PageType, target.Parameter);
            if (oldPage != null)
            {
                oldPage.CallNavigatingFrom(navigating);
            }

            if (!navigating.Cancel && this.Navigating != null)
            {
                this.Navigating(this, navigating);
            }

            if (navigating.Cancel)
            {
                if (this.NavigationStopped != null)
                {
                    this.NavigationStopped(this, new NavigationEventArgs(null, mode, target.Parameter, target.PageType));
                }

                return false;
            }

            object content;
            try
            {
                content = this.PageFor(target);
            }
            catch (Exception ex)
            {
                var inner = ex is global::System.Reflection.TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                var failed = new NavigationFailedEventArgs(target.PageType, inner);
                if (this.NavigationFailed != null)
                {
                    this.NavigationFailed(this, failed);
                }

                if (!failed.Handled)
                {
                    throw new InvalidOperationException("Navigation to " + target.PageType.FullName + " failed: " + inner.Message, inner);
                }

                return false;
            }

            switch (mode)
            {
                case NavigationMode.New:
                    if (this.current != null)
                    {
                        this.backStack.Add(this.current);
                    }

                    this.forwardStack.Clear();
                    break;
                case NavigationMode.Back:
                    this.backStack.RemoveAt(this.backStack.Count - 1);
                    if (this.current != null)
                    {
                        this.forwardStack.Add(this.current);
                    }

                    break;
                case NavigationMode.Forward:
                    this.forwardStack.RemoveAt(this.forwardStack.Count - 1);
                    if (this.current != null)
                    {
                        this.backStack.Add(this.current);
                    }

                    break;
            }

            if (oldPage != null)
            {
                oldPage.CallNavigatedFrom(new NavigationEventArgs(content, mode, target.Parameter, target.PageType));
                oldPage.Frame = null;
            }

            this.Show(target, content, mode);
            return true;
        }

        private void Show(Entry target, object content, NavigationMode mode)
        {
            this.current = target;
            var page = content as Page;
            if (page != null)
            {
                page.Frame = this;
            }

            this.Content = content;
            var args = new NavigationEventArgs(content, mode, target.Parameter, target.PageType);
            if (this.Navigated != null)
            {
                this.Navigated(this, args);
            }

            if (page != null)
            {
                page.CallNavigatedTo(args);
            }
        }

        /// <summary>The page to show: a cached instance when its NavigationCacheMode keeps it, else a new one.</summary>
        private object PageFor(Entry target)
        {
            Page cached;
            if (this.cache.TryGetValue(target.PageType, out cached))
            {
                return cached;
            }

            return this.CreatePage(target.PageType);
        }

        private object CreatePage(Type pageType)
        {
            var content = Activator.CreateInstance(pageType);
            var page = content as Page;
            if (page != null && page.NavigationCacheMode != NavigationCacheMode.Disabled)
            {
                if (page.NavigationCacheMode == NavigationCacheMode.Enabled && this.cache.Count >= this.CacheSize)
                {
                    var evict = this.cache.FirstOrDefault(p => p.Value.NavigationCacheMode == NavigationCacheMode.Enabled);
                    if (evict.Key != null)
                    {
                        this.cache.Remove(evict.Key);
                    }
                }

                this.cache[pageType] = page;
            }

            return content;
        }

        private sealed class Entry
        {
            public Entry(Type pageType, object parameter)
            {
                this.PageType = pageType;
                this.Parameter = parameter;
            }

            public Type PageType { get; private set; }

            public object Parameter { get; private set; }
        }

        private sealed class SavedEntry
        {
            public string Type { get; set; }

            public string Parameter { get; set; }
        }
    }
}
