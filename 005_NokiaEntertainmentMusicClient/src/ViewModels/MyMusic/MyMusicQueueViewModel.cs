using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.MyMusic;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.PubSub;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.ViewModels.MyMusic
{
    /// <summary>
    /// The player's queue pop-up: opens when the queue is asked for (MusicQueueOpenedEvent) and
    /// plays the queue from the item the user taps.
    /// </summary>
    internal sealed class MyMusicQueueViewModel : ViewModelBase, IHandle<MusicQueueOpenedEvent>
    {
        private IEventAggregator _eventAggregator;
        private bool _showPlayerQueue;

        public MyMusicQueueViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        [Inject]
        public IMyMusicQueue MyMusicQueue { get; set; }

        [Inject]
        public IPlayer Player { private get; set; }

        /// <summary>
        /// Setting it subscribes to the queue-opened event.
        /// </summary>
        [Inject]
        public IEventAggregator EventAggregator
        {
            private get
            {
                return _eventAggregator;
            }

            set
            {
                if (_eventAggregator != null)
                {
                    _eventAggregator.Unsubscribe(this);
                }

                _eventAggregator = value;
                if (_eventAggregator != null)
                {
                    _eventAggregator.Subscribe(this);
                }
            }
        }

        public bool ShowPlayerQueue
        {
            get { return _showPlayerQueue; }
            set { SetProperty(ref _showPlayerQueue, value); }
        }

        public void Handle(MusicQueueOpenedEvent message)
        {
            Dispatch.ToUi(() => ShowPlayerQueue = true);
        }

        /// <summary>
        /// Plays the queue from the given position; an index outside the queue does nothing.
        /// </summary>
        public async void PlayQueueItem(int index)
        {
            if (index < 0 || index >= MyMusicQueue.Items.Count)
            {
                return;
            }

            Logger.Debug(this, "Playing queue item {0}", index);
            MyMusicQueue.PositionIndex = index;
            ShowPlayerQueue = false;
            await Player.SetPlaylistAsync(MyMusicQueue, true);
        }
    }
}
