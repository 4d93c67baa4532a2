/*
 * Base class that builds a page's ApplicationBar and controls it as a whole. Derived classes
 * create icon buttons and menu items with the GetOrCreate helpers and pass them to
 * CreateApplicationBar, which assigns the finished bar to the page. After that, IsEnabled and
 * IsVisible act on whatever bar the page currently holds. The bar's opacity switches between two
 * stored values as its menu opens and closes.
 */
using System;
using System.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.Utils;
using System.Windows.Media;

namespace Nokia.DeviceHub.WirelessChargingPlate.ApplicationBar
{
    public class PageApplicationBar : NotifyPropertyChanged
    {
        private readonly PhoneApplicationPage _page;
        private Double _opacityClosed;
        private Double _opacityOpen;

        /// <summary>
        /// Null means no enabled state has been set, so the items keep their own IsEnabled values.
        /// </summary>
        private bool? _isEnabled = null;

        public bool? IsEnabled
        {
            get
            {
                return _isEnabled;
            }

            set
            {
                _isEnabled = value;

                // Setting null only records the value and leaves every item unchanged. A non-null
                // value overwrites the state of all buttons and menu items, including any that
                // were disabled on their own.
                if (_isEnabled != null && _page.ApplicationBar != null)
                {
                    foreach (IApplicationBarMenuItem appBarButton in _page.ApplicationBar.Buttons)
                    {
                        if (appBarButton != null)
                            appBarButton.IsEnabled = (bool)_isEnabled;
                    }

                    foreach (IApplicationBarMenuItem appMenuItem in _page.ApplicationBar.MenuItems)
                    {
                        if (appMenuItem != null)
                            appMenuItem.IsEnabled = (bool)_isEnabled;
                    }

                    //  Application bar menu also must be updated separately
                    _page.ApplicationBar.IsMenuEnabled = (bool)_isEnabled;
                }
            }
        }

        /// <summary>
        /// Write-only, and ignored while the page has no bar.
        /// </summary>
        public bool IsVisible
        {
            set
            {
                if (_page != null && _page.ApplicationBar != null)
                    _page.ApplicationBar.IsVisible = value;
            }
        }

        public PageApplicationBar(PhoneApplicationPage page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            _page = page;
        }

        protected static ApplicationBarIconButton GetOrCreateButton(ref ApplicationBarIconButton button, string iconUri, string text, Action onClicked)
        {
            // Assigns through ref so the new item is cached in the caller's field. A second call
            // returns that cached instance without creating another.
            return button = button ?? CreateButton(iconUri, text, onClicked);
        }

        protected static ApplicationBarMenuItem GetOrCreateMenuItem(ref ApplicationBarMenuItem menuItem, string text, Action onClicked)
        {
            return menuItem = menuItem ?? CreateMenuItem(text, onClicked);
        }

        protected void CreateApplicationBar(ApplicationBarIconButton[] buttons, ApplicationBarMenuItem[] menuItems,
            ApplicationBarMode mode = ApplicationBarMode.Default, double opacityClosed = 0.99, double opacityOpen = 0.99)
        {
            _opacityClosed = opacityClosed;
            _opacityOpen = opacityOpen;
            Microsoft.Phone.Shell.ApplicationBar appBar = new Microsoft.Phone.Shell.ApplicationBar
            {
                Mode = mode,
                BackgroundColor = Color.FromArgb(255, 55, 55, 55),
                Opacity = _opacityClosed,
                ForegroundColor = Colors.White                             
            };
            if (buttons != null && buttons.Any())
            {
                // Any icon button forces Default mode, overriding the mode argument.
                appBar.Mode = ApplicationBarMode.Default;
                foreach (var button in buttons)
                {
                    // Applies an IsEnabled value that was set before the bar was built; while it
                    // is still null, items keep their default state.
                    if (IsEnabled != null)
                        button.IsEnabled = (bool)IsEnabled;

                    appBar.Buttons.Add(button);
                }
            }
            if (menuItems != null && menuItems.Any())
            {
                
                foreach (ApplicationBarMenuItem menuItem in menuItems)
                {
                    if (IsEnabled != null)
                        menuItem.IsEnabled = (bool)IsEnabled;

                    appBar.MenuItems.Add(menuItem);
                }
            }
            appBar.StateChanged += (sender, args) => OnAppBarStateChanged(args);
            _page.ApplicationBar = appBar;
        }

        private void OnAppBarStateChanged(ApplicationBarStateChangedEventArgs args)
        {
            // Uses opacityOpen while the menu is shown and opacityClosed otherwise. With the
            // defaults both are 0.99, so the bar looks the same in both states.
            _page.ApplicationBar.Opacity = args.IsMenuVisible ? _opacityOpen : _opacityClosed;
        }

        private static ApplicationBarIconButton CreateButton(string iconUri, string text, Action onClicked)
        {
            ApplicationBarIconButton button = new ApplicationBarIconButton { IconUri = new Uri(iconUri, UriKind.Relative), Text = text };
            // onClicked is captured now, and every click passes that same value to
            // DelegateHelper.SafeInvoke.
            button.Click += (sender, args) => DelegateHelper.SafeInvoke(onClicked);

            return button;
        }

        private static ApplicationBarMenuItem CreateMenuItem(string text, Action onClicked)
        {
            ApplicationBarMenuItem menuItem = new ApplicationBarMenuItem { Text = text };
            menuItem.Click += (sender, args) => DelegateHelper.SafeInvoke(onClicked);

            return menuItem;
        }
    }
}
