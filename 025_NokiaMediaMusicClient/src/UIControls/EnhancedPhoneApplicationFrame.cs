/*
 * A phone frame with a title bar that each page sets up through TitleBar attached values, plus a
 * play-position counter and shortcut buttons to the main page and the player. OnApplyTemplate
 * picks up the named template parts, rewires the button clicks, resolves the history and player
 * models once and runs Update. After that, every navigation reruns Update on the dispatcher for
 * the new page. Update picks the title text, alternate content, margins and brushes. It turns the
 * counter on only when a title bar is shown without an alternate content object. While the counter
 * is on, now-playing PlayPosition changes push an hour-minute-second time into it; turning it off
 * clears it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Nokia.Media.MusicClient.Converters.Time;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory;
using Nokia.Media.MusicClient.Models.Media;
using Nokia.Media.MusicClient.Models.Radio.Player;
using Nokia.Media.MusicClient.Pages;
using Nokia.Music.Features.Lyrics;
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.UIControls
{
    public class EnhancedPhoneApplicationFrame : PhoneApplicationFrame
    {
        /// <summary>
        /// Fallback brushes for pages that set no panel or system tray background. The panel brush
        /// is partly transparent, the tray brush opaque.
        /// </summary>
        private static readonly Brush DefaultPanelRectangleBackgroundBrush =
            new SolidColorBrush(Color.FromArgb(0xB3, 0x30, 0x30, 0x30));

        private static readonly Brush DefaultSystemTrayRectangleBackgroundBrush =
            new SolidColorBrush(Color.FromArgb(0xFF, 0x30, 0x30, 0x30));

        private ContentPresenter _alternateContentPresenter;
        private Button _homeButton;
        private INowPlayingModel _nowPlayingModel;
        private Rectangle _panelRectangle;
        /// <summary>
        /// Whether the counter follows the now-playing position. It is changed only inside
        /// SetPlayPositionEnabled, under a lock.
        /// </summary>
        private bool _playPositionEnabled;
        private IPlayerModel _playerModel;
        private Button _sendLogsButton;
        private Rectangle _systemTrayRectangle;
        private Grid _titleBarGrid;
        private TextBlock _titleTextBlock;
        private TrackProgressTemplateSelector _trackProgress;
        private Button _trackProgressButton;
        private IUserHistoryNavigating _userHistoryNavigating;

        public EnhancedPhoneApplicationFrame()
        {
            DefaultStyleKey = typeof(EnhancedPhoneApplicationFrame);

            Navigated += EnhancedPhoneApplicationFrameNavigated;
        }

        public override void OnApplyTemplate()
        {
            // The template can be applied more than once. Handlers are taken off the old buttons
            // first, so a button does not carry a handler twice.
            if (_homeButton != null)
            {
                _homeButton.Click -= OnHomeButtonClick;
            }

            if (_trackProgressButton != null)
            {
                _trackProgressButton.Click -= OnTrackProgressButtonOnClick;
            }

            if (_sendLogsButton != null)
            {
                _sendLogsButton.Click -= OnSendLogsButtonClick;
            }

            base.OnApplyTemplate();

            // Parts are cast directly, so a part of the wrong type throws. A missing part gives
            // null, and only the three buttons are null-checked before wiring.
            _titleBarGrid = (Grid) GetTemplateChild("TitleBarGrid");
            _systemTrayRectangle = (Rectangle) GetTemplateChild("SystemTrayRectangle");
            _panelRectangle = (Rectangle) GetTemplateChild("PanelRectangle");
            _homeButton = (Button) GetTemplateChild("HomeButton");
            _titleTextBlock = (TextBlock) GetTemplateChild("TitleTextBlock");
            _trackProgress = (TrackProgressTemplateSelector) GetTemplateChild("TrackProgress");
            _trackProgressButton = (Button) GetTemplateChild("TrackProgressButton");
            _alternateContentPresenter = (ContentPresenter) GetTemplateChild("AlternateContentPresenter");
            _sendLogsButton = (Button) GetTemplateChild("SendLogsButton");

            if (_homeButton != null)
            {
                _homeButton.Click += OnHomeButtonClick;
            }

            if (_trackProgressButton != null)
            {
                _trackProgressButton.Click += OnTrackProgressButtonOnClick;
            }

            if (_sendLogsButton != null)
            {
                _sendLogsButton.Click += OnSendLogsButtonClick;
            }

            // Both models are fetched only while their fields are null, so they are kept when the
            // template is applied again.
            InitialiseUserHistoryNavigating();
            InitialisePlayerModel();
            Update();
        }

        public void Update()
        {
            // Reapplies the title bar settings for the page the frame currently shows.
            Update(Content as PhoneApplicationPage);
        }

        private void EnhancedPhoneApplicationFrameNavigated(object sender, NavigationEventArgs e)
        {
            // Runs on a later dispatcher pass rather than inside the Navigated event, using the
            // page carried by the event.
            Dispatcher.BeginInvoke(() =>
            {
                Update(e.Content as PhoneApplicationPage);
            });
        }

        /// <summary>
        /// Restores the title's plain 9-unit left margin and empties the counter. It is queued on
        /// the dispatcher because it is reached from now-playing property changes.
        /// </summary>
        private void HideCounter()
        {
            Dispatcher.BeginInvoke(() =>
            {
                _trackProgress.Content = null;
                _titleTextBlock.Margin = new Thickness(9, 0, 0, 0);
            });
        }

        private void InitialisePlayerModel()
        {
            if (_playerModel == null)
            {
                _playerModel = Kernel_PlayerModel.Get();
            }
        }

        private void InitialiseUserHistoryNavigating()
        {
            if (_userHistoryNavigating == null)
            {
                _userHistoryNavigating = Kernel_UserHistoryNavigating.Get();
            }
        }

        private void OnHomeButtonClick(object sender, RoutedEventArgs e)
        {
            // The click detaches itself so repeated taps start no more navigations. The one-shot
            // handler below keeps waiting while navigation reaches the main page, and reattaches
            // the click on the first later arrival at any other page.
            _homeButton.Click -= OnHomeButtonClick;

            if (_userHistoryNavigating != null)
            {
                // Records the move in user history, with the current page as its source, before
                // navigating.
                _userHistoryNavigating.RaiseNavigating(new NavigationFields
                    {
                        NavigateUri = "/Pages/Main/MainPage.xaml",
                        SourceControl = NavigationControl.Navmenubutton,
                        SourceUri = CurrentSource.ToString(),
                    });
            }

            // Declared as null first so the lambda can refer to itself when it unsubscribes.
            NavigatedEventHandler eventHandler = null;
            eventHandler = (o, args) =>
            {
                if (args.Uri.OriginalString != "/Pages/Main/MainPage.xaml")
                {
                    _homeButton.Click += OnHomeButtonClick;
                    Navigated -= eventHandler;
                }
            };
            Navigated += eventHandler;

            Navigate(new Uri("/Pages/Main/MainPage.xaml", UriKind.Relative));
        }

        private void OnSendLogsButtonClick(object sender, RoutedEventArgs e)
        {
        }

        private void OnTrackProgressButtonOnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            // Same self-detach pattern as the home button, keyed on the player page instead.
            _trackProgressButton.Click -= OnTrackProgressButtonOnClick;

            if (_userHistoryNavigating != null)
            {
                _userHistoryNavigating.RaiseNavigating(new NavigationFields
                    {
                        NavigatePage = NavigationPage.Player,
                        NavigateUri = "/Pages/Player/Player.xaml",
                        SourceControl = NavigationControl.MiniPlayer,
                        SourceUri = CurrentSource.ToString(),
                    });
            }

            NavigatedEventHandler eventHandler = null;
            eventHandler = (o, args) =>
            {
                if (args.Uri.OriginalString != "/Pages/Player/Player.xaml")
                {
                    _trackProgressButton.Click += OnTrackProgressButtonOnClick;
                    Navigated -= eventHandler;
                }
            };
            Navigated += eventHandler;

            Navigate(new Uri("/Pages/Player/Player.xaml", UriKind.Relative));

            // Playback is asked to start right after the navigation request whenever a player
            // model was resolved.
            if (_playerModel != null)
            {
                _playerModel.Play();
            }
        }

        private void SetPlayPositionEnabled(bool enabled)
        {
            // Guards the flag and the one-time model subscription against concurrent callers.
            lock (this)
            {
                // Acts only on a real change. The flag starts false, so the first change calls
                // NavigatedTo, and NavigatedTo and NavigatedFrom then alternate.
                if (_playPositionEnabled != enabled)
                {
                    _playPositionEnabled = enabled;

                    if (_nowPlayingModel == null)
                    {
                        // Fetched and subscribed only on the first change, so the PropertyChanged
                        // handler is attached at most once.
                        _nowPlayingModel = Kernel_NowPlayingModel.Get();
                        _nowPlayingModel.PropertyChanged += (sender, e) =>
                            {
                                // An empty property name means all properties changed, so it
                                // refreshes the counter too.
                                if (e.PropertyName == "PlayPosition"
                                        || e.PropertyName == string.Empty)
                                {
                                    UpdatePlayPosition();
                                }
                            };
                    }

                    if (_playPositionEnabled)
                    {
                        _nowPlayingModel.NavigatedTo();
                    }
                    else
                    {
                        _nowPlayingModel.NavigatedFrom();

                        HideCounter();
                    }
                }
            }
        }

        private void Update(PhoneApplicationPage page)
        {
            // Does nothing before the template is applied or when the content is not a page.
            if (_titleBarGrid == null || page == null)
            {
                return;
            }

            DataTemplate newAlternateContentTemplate = TitleBar.GetAlternateContentTemplate(page);
            object newAlternateContent = TitleBar.GetAlternateContent(page);
            // A changed template is cleared before the content is swapped, so the old template is
            // not applied to the new content.
            if (_alternateContentPresenter.ContentTemplate != newAlternateContentTemplate)
            {
                _alternateContentPresenter.ContentTemplate = null;
            }
            _alternateContentPresenter.Content = newAlternateContent;
            _alternateContentPresenter.ContentTemplate = newAlternateContentTemplate;

            string newTitleBarText = TitleBar.GetText(page);
            // The title bar shows when the page has title text or an alternate content template.
            // The counter runs only when no alternate content object is given.
            if (!string.IsNullOrEmpty(newTitleBarText) || newAlternateContentTemplate != null)
            {
                _titleTextBlock.Text = newTitleBarText;
                SetPlayPositionEnabled(newAlternateContent == null);

                _titleBarGrid.Visibility = Visibility.Visible;
                // Read after SetPlayPositionEnabled, so the right margin matches the new flag: 12
                // with the counter, 80 without it.
                _sendLogsButton.Margin = new Thickness(
                    0,
                    0,
                    _playPositionEnabled ? 12 : 80,
                    0);
            }
            else
            {
                _titleBarGrid.Visibility = Visibility.Collapsed;
                // With no title bar, a visible system tray moves the button down 40 and gives it
                // an 80 right margin. Otherwise it gets top 0 and right 12.
                _sendLogsButton.Margin = new Thickness(
                    0,
                    SystemTray.IsVisible ? 40 : 0,
                    SystemTray.IsVisible ? 80 : 12,
                    0);
                SetPlayPositionEnabled(false);
            }

            // Page brushes override the defaults, and the send-logs button reuses the system tray
            // brush.
            _systemTrayRectangle.Fill = TitleBar.GetSystemTrayBackground(page) ?? DefaultSystemTrayRectangleBackgroundBrush;
            _panelRectangle.Fill = TitleBar.GetPanelBackground(page) ?? DefaultPanelRectangleBackgroundBrush;

            _sendLogsButton.Background = TitleBar.GetSystemTrayBackground(page) ?? DefaultSystemTrayRectangleBackgroundBrush;
        }

        private void UpdatePlayPosition()
        {
            // Property changes that arrive after the counter was turned off are ignored.
            if (_nowPlayingModel == null || !_playPositionEnabled)
            {
                return;
            }

            if (_nowPlayingModel.ActiveSongValidForPlayback)
            {
                TimeSpan trackRelativePlayPosition = _nowPlayingModel.PlayPosition;
                // Drops days and fractions of a second, so 1 day 2:03:04.5 is shown as 2:03:04.
                trackRelativePlayPosition = new TimeSpan(
                    0,
                    trackRelativePlayPosition.Hours,
                    trackRelativePlayPosition.Minutes,
                    trackRelativePlayPosition.Seconds,
                    0);

                Dispatcher.BeginInvoke(() =>
                {
                    _trackProgress.Content = trackRelativePlayPosition;
                    // While the counter shows, the title gets a right margin of -60. HideCounter
                    // sets it back to 0.
                    _titleTextBlock.Margin = new Thickness(9, 0, -60, 0);
                });
            }
            else
            {
                HideCounter();
            }
        }
    }
}
