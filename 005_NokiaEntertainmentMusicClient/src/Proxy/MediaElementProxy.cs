/*
 * Wraps one MediaElement so that other threads can drive it. Commands and property sets are queued
 * to the proxy's dispatcher and run later on the UI thread, while getters read the wrapped element
 * directly. The element's CurrentStateChanged, MediaFailed, MediaOpened and MediaEnded events are
 * caught by private handlers and raised again to the proxy's own subscribers. Those subscriber
 * lists are updated with lock-free compare-and-swap loops. Setting Position also arms a delayed
 * SeekEnded notification, which fires only for the last of several close seeks and passes the
 * position read at that moment.
 */
namespace Nokia.Entertainment.Music.Client.Proxy
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Windows.Media.PlayTo;
    using Windows.Storage.Streams;
    using Windows.UI.Core;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Media;
    using Logging;

    /// <summary>
    /// A proxy for encapsulating a MediaElement so it's methods and properties can be called from a non-UI thread
    /// </summary>
    internal sealed class MediaElementProxy : FrameworkElement, IMediaElementProxy
    {
        /// <summary>
        /// The wrapped element, set once in the constructor; every command and property in this
        /// class forwards to it.
        /// </summary>
        private readonly MediaElement _mediaElement;
        /// <summary>
        /// Subscriber lists for the re-raised events. Each is null while empty and is only ever
        /// replaced whole, through Interlocked.CompareExchange in the matching add and remove
        /// accessors.
        /// </summary>
        private RoutedEventHandler _currentStateChanged, _mediaOpened;
        private ExceptionRoutedEventHandler _mediaFailed;
        private RoutedEventHandler _mediaEnded;
        /// <summary>
        /// Subscribers to SeekEnded, invoked with the position read after a seek has settled.
        /// </summary>
        private Action<TimeSpan> _seekEnded;
        /// <summary>
        /// Generation counter for seeks: each call to RegisterForSeekEnded increments it, and a
        /// pending notification fires only if no later call has changed it since.
        /// </summary>
        private int _registerForSeekEndedTime;

        /// <summary>
        /// Creates an instance of MediaElementProxy, associates it with the specified MediaElement instance
        /// </summary>
        /// <param name="rootMediaElement">The MediaElement instance</param>
        /// <exception cref="ArgumentNullException">If rootMediaElement is null</exception>
        public MediaElementProxy(MediaElement rootMediaElement)
        {
            // Checked before anything is subscribed, so a failed construction leaves no handler
            // attached to any element.
            if (rootMediaElement == null)
            {
                throw new ArgumentNullException("rootMediaElement");
            }

            _mediaElement = rootMediaElement;
            // Subscribes to the element once, here; the proxy's own events can be added to or
            // removed from at any time afterwards without touching these subscriptions.
            AttachEventHandler();
        }

        /// <summary>
        /// <see cref="IMediaElementProxy.AudioCategory"/>.
        /// </summary>
        public AudioCategory AudioCategory { get { return _mediaElement.AudioCategory; } set { _mediaElement.AudioCategory = value; } }

        /// <summary>
        /// <see cref="IMediaElementProxy.NaturalDuration"/>.
        /// </summary>
        public TimeSpan NaturalDuration
        {
            get { return _mediaElement.NaturalDuration.TimeSpan; }
        }

        /// <summary>
        /// <see cref="IMediaElementProxy.AudioCategoryProperty"/>.
        /// </summary>
        public static DependencyProperty AudioCategoryProperty { get { return MediaElement.AudioCategoryProperty; } }

        /// <summary>
        /// <see cref="IMediaElementProxy.AutoPlay"/>
        /// </summary>
        public bool AutoPlay
        {
            // Read directly on the calling thread, not through the dispatcher. Right after the
            // setter it can still return the old value, because the queued set may not have run
            // yet.
            get
            {
                return _mediaElement.AutoPlay;
            }

            set
            {
                // RunAsync queues the assignment and is not awaited, so the setter returns at
                // once; value is captured by the lambda and applied when the UI thread reaches it.
                Dispatcher.RunAsync(
                               CoreDispatcherPriority.Normal,
                               () => { _mediaElement.AutoPlay = value; });
            }
        }

        /// <summary>
        ///  <see cref="IMediaElementProxy.AutoPlayProperty"/>.
        /// </summary>
        public static DependencyProperty AutoPlayProperty
        {
            get { return MediaElement.AutoPlayProperty; }
        }

        /// <summary>
        ///  <see cref="IMediaElementProxy.Position"/>.
        /// </summary>
        public TimeSpan Position
        {
            // Reads the element's position directly; after a Position set it reflects the new
            // value only once the queued set has run.
            get { return _mediaElement.Position; }
            // Example: setting Position to 30 s and then to 45 s within 500 ms queues two sets.
            // Both run, but only the second one's notification survives, so SeekEnded is raised
            // once, with the position read at least 500 ms after the second set.
            set
            {
                // The position is set on the UI thread, like the play and pause calls. The seek
                // notification is armed only after the set succeeds.
                Dispatcher.RunAsync(
                               CoreDispatcherPriority.Normal,
                               () => { _mediaElement.Position = value; RegisterForSeekEnded(); });
            }
        }

        /// <summary>
        /// <see cref="IMediaElementProxy.PositionProperty"/>.
        /// </summary>
        public static DependencyProperty PositionProperty { get { return MediaElement.PositionProperty; } }

        /// <summary>
        /// <see cref="IMediaElementProxy.CurrentState"/>.
        /// </summary>
        public MediaElementState CurrentState { get { return _mediaElement.CurrentState; } }

        /// <summary>
        /// <see cref="IMediaElementProxy.CurrentStateProperty"/>.
        /// </summary>
        public static DependencyProperty CurrentStateProperty { get { return MediaElement.CurrentStateProperty; } }

        /// <summary>
        /// <see cref="IMediaElementProxy.Source"/>.
        /// </summary>
        public Uri Source
        {
            get { return _mediaElement.Source; }
            set
            {
                // Queued like AutoPlay; assigning a new Uri makes the element load the media and
                // later raise MediaOpened or MediaFailed, which the proxy passes on.
                Dispatcher.RunAsync(
                               CoreDispatcherPriority.Normal,
                               () => { _mediaElement.Source = value; });
            }
        }

        /// <summary>
        /// <see cref="IMediaElementProxy.PlayToSource"/>.
        /// </summary>
        public PlayToSource PlayToSource
        {
            get
            {
                // Returned straight from the element on the calling thread, without dispatching.
                return _mediaElement.PlayToSource;
            }
        }

        /// <summary>
        ///  <see cref="IMediaElementProxy.SourceProperty"/>.
        /// </summary>
        public static DependencyProperty SourceProperty { get { return MediaElement.SourceProperty; } }

        /// <summary>
        /// <see cref="IMediaElementProxy.CurrentStateChanged"/>.
        /// </summary>
        public event RoutedEventHandler CurrentStateChanged
        {
            add
            {
                // Lock-free add: take a snapshot, build a new list with value appended, and store
                // it only if the field still equals the snapshot. CompareExchange returns the
                // field's value at that moment. If another thread changed the field meanwhile,
                // that value differs from comparedIn and the loop retries from it, so no
                // concurrent add or remove is lost.
                var original = _currentStateChanged;
                RoutedEventHandler comparedIn, replaceWith;
                do
                {
                    comparedIn = original;
                    // Delegate.Combine returns value alone when comparedIn is null, and returns
                    // comparedIn unchanged when value is null. The first subscriber and a null
                    // subscriber therefore need no special case.
                    replaceWith = (RoutedEventHandler)Delegate.Combine(comparedIn, value);
                    original = Interlocked.CompareExchange(
                            ref _currentStateChanged,
                            replaceWith,
                            comparedIn);
                }
                while (original != comparedIn);
            }

            remove
            {
                // Same retry loop as add, but with Delegate.Remove, which drops the last
                // occurrence of value. If value is not in the list, the same list comes back and
                // the exchange changes nothing. Removing the only subscriber leaves the field
                // null.
                var original = _currentStateChanged;
                RoutedEventHandler comparedIn, replaceWith;
                do
                {
                    comparedIn = original;
                    replaceWith = (RoutedEventHandler)Delegate.Remove(comparedIn, value);
                    original = Interlocked.CompareExchange(
                            ref _currentStateChanged,
                            replaceWith,
                            comparedIn);
                }
                while (original != comparedIn);
            }
        }

        /// <summary>
        /// <see cref="IMediaElementProxy.MediaFailed"/>.
        /// </summary>
        public event ExceptionRoutedEventHandler MediaFailed
        {
            add
            {
                // Same compare-and-swap add as for CurrentStateChanged, applied to the MediaFailed
                // list.
                var original = _mediaFailed;
                ExceptionRoutedEventHandler comparedIn, replaceWith;
                do
                {
                    comparedIn = original;
                    replaceWith = (ExceptionRoutedEventHandler)Delegate.Combine(comparedIn, value);
                    original = Interlocked.CompareExchange(
                            ref _mediaFailed,
                            replaceWith,
                            comparedIn);
                }
                while (original != comparedIn);
            }

            remove
            {
                // Same compare-and-swap remove, applied to the MediaFailed list.
                var original = _mediaFailed;
                ExceptionRoutedEventHandler comparedIn, replaceWith;
                do
                {
                    comparedIn = original;
                    replaceWith = (ExceptionRoutedEventHandler)Delegate.Remove(comparedIn, value);
                    original = Interlocked.CompareExchange(
                            ref _mediaFailed,
                            replaceWith,
                            comparedIn);
                }
                while (original != comparedIn);
            }
        }

        /// <summary>
        /// <see cref="IMediaElementProxy.MediaOpened"/>.
        /// </summary>
        public event RoutedEventHandler MediaOpened
        {
            add
            {
                // Same compare-and-swap add, applied to the MediaOpened list.
                var original = _mediaOpened;
                RoutedEventHandler comparedIn, replaceWith;
                do
                {
                    comparedIn = original;
                    replaceWith = (RoutedEventHandler)Delegate.Combine(comparedIn, value);
                    original = Interlocked.CompareExchange(
                            ref _mediaOpened,
                            replaceWith,
                            comparedIn);
                }
                while (original != comparedIn);
            }

            remove
            {
                // Same compare-and-swap remove, applied to the MediaOpened list.
                var original = _mediaOpened;
                RoutedEventHandler comparedIn, replaceWith;
                do
                {
                    comparedIn = original;
                    replaceWith = (RoutedEventHandler)Delegate.Remove(comparedIn, value);
                    original = Interlocked.CompareExchange(
                            ref _mediaOpened,
                            replaceWith,
                            comparedIn);
                }
                while (original != comparedIn);
            }
        }

        /// <summary>
        /// <see cref="IMediaElementProxy.MediaEnded"/>.
        /// </summary>
        public event RoutedEventHandler MediaEnded
        {
            add
            {
                // Same compare-and-swap add, applied to the MediaEnded list.
                var original = _mediaEnded;
                RoutedEventHandler comparedIn, replaceWith;
                do
                {
                    comparedIn = original;
                    replaceWith = (RoutedEventHandler)Delegate.Combine(comparedIn, value);
                    original = Interlocked.CompareExchange(
                            ref _mediaEnded,
                            replaceWith,
                            comparedIn);
                }
                while (original != comparedIn);
            }

            remove
            {
                // Same compare-and-swap remove, applied to the MediaEnded list.
                var original = _mediaEnded;
                RoutedEventHandler comparedIn, replaceWith;
                do
                {
                    comparedIn = original;
                    replaceWith = (RoutedEventHandler)Delegate.Remove(comparedIn, value);
                    original = Interlocked.CompareExchange(
                            ref _mediaEnded,
                            replaceWith,
                            comparedIn);
                }
                while (original != comparedIn);
            }
        }

        /// <summary>
        /// Attaches event handlers to the internal MediaElement instance
        /// </summary>
        private void AttachEventHandler()
        {
            // MediaElementState changed
            _mediaElement.CurrentStateChanged += MediaElementOnCurrentStateChanged;

            // Media failed
            _mediaElement.MediaFailed += MediaElementOnMediaFailed;

            // Media opened
            _mediaElement.MediaOpened += MediaElementOnMediaOpened;

            // Media ended
            _mediaElement.MediaEnded += MediaElementOnMediaEnded;
        }

        /// <summary>
        /// Handles the MediaEnded event of the MediaElement instance
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="routedEventArgs">RoutedEventArgs instance containing the event data</param>
        private void MediaElementOnMediaEnded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Copied to a local first, so a subscriber removed by another thread between the null
            // check and the call cannot make the call hit null. The lists are only replaced, never
            // changed in place, so the copy stays whole.
            RoutedEventHandler handler = _mediaEnded;
            if (handler != null)
            {
                // sender is passed through unchanged, so subscribers see the wrapped MediaElement
                // as the sender, not the proxy.
                handler(sender, routedEventArgs);
            }
        }

        /// <summary>
        /// Handles the MediaOpened event of the MediaElement instance
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="routedEventArgs">RoutedEventArgs instance containing the event data</param>
        private void MediaElementOnMediaOpened(object sender, RoutedEventArgs routedEventArgs)
        {
            // Same local-copy pattern as MediaEnded, forwarding the element's sender and
            // arguments.
            RoutedEventHandler handler = _mediaOpened;
            if (handler != null)
            {
                handler(sender, routedEventArgs);
            }
        }

        /// <summary>
        /// Handles the MediaFailed event of the MediaElement instance
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="exceptionRoutedEventArgs">ExceptionRoutedEventArgs instance containing the event data</param>
        private void MediaElementOnMediaFailed(object sender, ExceptionRoutedEventArgs exceptionRoutedEventArgs)
        {
            // Same local-copy pattern; the ExceptionRoutedEventArgs from the element reach
            // subscribers unchanged.
            ExceptionRoutedEventHandler handler = _mediaFailed;
            if (handler != null)
            {
                handler(sender, exceptionRoutedEventArgs);
            }
        }

        /// <summary>
        /// Handles the CurrentStateChanged event of the MediaElement instance
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="routedEventArgs">RoutedEventArgs instance containing the event data</param>
        private void MediaElementOnCurrentStateChanged(object sender, RoutedEventArgs routedEventArgs)
        {
            // Same local-copy pattern for state changes; subscribers read the new state from
            // CurrentState.
            RoutedEventHandler handler = _currentStateChanged;
            if (handler != null)
            {
                handler(sender, routedEventArgs);
            }
        }

        /// <summary>
        /// <see cref="IMediaElementProxy.Stop()"/>.
        /// </summary>
        public void Stop()
        {
            // Logged on the calling thread when the call is queued, not when the element actually
            // stops.
            Logger.Debug(this, "Stop()");

            // Queued and not awaited, so Stop returns before the element has stopped, and
            // CurrentState may still show the old state.
            Dispatcher.RunAsync(
                CoreDispatcherPriority.Normal,
                () => { _mediaElement.Stop(); });
        }

        /// <summary>
        /// <see cref="IMediaElementProxy.Pause()"/>.
        /// </summary>
        public void Pause()
        {
            Logger.Debug(this, "Pause()");

            // Queued like Stop; the pause takes effect only when the UI thread runs the lambda.
            Dispatcher.RunAsync(
                CoreDispatcherPriority.Normal,
                () => { _mediaElement.Pause(); });
        }

        /// <summary>
        /// <see cref="IMediaElementProxy.Play()"/>.
        /// </summary>
        public void Play()
        {
            Logger.Debug(this, "Play()");

            // Queued like Stop; with AutoPlay off, this is what starts playback once a source is
            // set.
            Dispatcher.RunAsync(
                CoreDispatcherPriority.Normal,
                () => { _mediaElement.Play(); });
        }

        /// <summary>
        /// <see cref="IMediaElementProxy.SetSource(IRandomAccessStream, string)"/>.
        /// </summary>
        public void SetSource(IRandomAccessStream stream, string mimeType)
        {
            // stream and mimeType are captured and passed on only when the UI thread runs the
            // lambda, so the caller must keep the stream open until then. The element's later
            // MediaOpened or MediaFailed is the only sign here of how loading went.
            Dispatcher.RunAsync(
                CoreDispatcherPriority.Normal,
                () => { _mediaElement.SetSource(stream, mimeType); });
        }

        /// <summary>
        /// <see cref="IMediaElementProxy.SeekEnded"/>.
        /// </summary>
        public event Action<TimeSpan> SeekEnded
        {
            add
            {
                // Same compare-and-swap add as the routed events, applied to the SeekEnded list.
                var original = _seekEnded;
                Action<TimeSpan> comparedIn, replaceWith;
                do
                {
                    comparedIn = original;
                    replaceWith = (Action<TimeSpan>)Delegate.Combine(comparedIn, value);
                    original = Interlocked.CompareExchange(
                            ref _seekEnded,
                            replaceWith,
                            comparedIn);
                }
                while (original != comparedIn);
            }

            remove
            {
                // Same compare-and-swap remove, applied to the SeekEnded list.
                var original = _seekEnded;
                Action<TimeSpan> comparedIn, replaceWith;
                do
                {
                    comparedIn = original;
                    replaceWith = (Action<TimeSpan>)Delegate.Remove(comparedIn, value);
                    original = Interlocked.CompareExchange(
                            ref _seekEnded,
                            replaceWith,
                            comparedIn);
                }
                while (original != comparedIn);
            }
        }

        /// <summary>
        /// Registers to the seek ended event
        /// </summary>
        private async void RegisterForSeekEnded()
        {
            // Increment is atomic and returns this call's generation; two seeks in a row get 1 and
            // 2.
            int localSeekEndedTime = Interlocked.Increment(ref _registerForSeekEndedTime);
            // Waits at least 500 ms, so that further seeks inside that window can supersede this
            // one.
            await Task.Delay(500);
            // With generations 1 and 2 from above, the first call wakes, sees 2 and does nothing,
            // while the second sees 2 and fires. A seek that no later seek follows within its
            // delay fires once.
            if (_registerForSeekEndedTime == localSeekEndedTime)
            {
                if (_seekEnded != null)
                {
                    // Position is read when the notification fires, not taken from the value that
                    // was set. It therefore reports where playback is after the seek, which may
                    // have moved on during the delay.
                    _seekEnded(Position);
                }
            }
        }
    }
}
