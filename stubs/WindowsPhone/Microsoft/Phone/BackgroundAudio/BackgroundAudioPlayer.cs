// Stand-in for Microsoft.Phone.BackgroundAudio.BackgroundAudioPlayer (the phone's background audio player). It keeps
// the player state, the track and a playback clock (no sound is made), and runs the app's background audio agent in
// this process as the phone runs it in its own: the agent named in WMAppManifest.xml (BackgroundServiceAgent with
// Specifier "AudioPlayerAgent") is created on a thread of its own and called one event at a time - OnUserAction for
// what the foreground app (or the phone's volume control) asks, OnPlayStateChanged for each state change, OnError when
// a track's source can't be read. Calls made from inside the agent act on the player directly.
// Events raised: PlayStateChanged (on the UI thread for foreground subscribers); "[audio] ..." lines on the host.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

namespace Microsoft.Phone.BackgroundAudio
{
    public sealed class BackgroundAudioPlayer
    {
        private static readonly object Gate = new object();
        private static readonly AsyncLocal<bool> InAgent = new AsyncLocal<bool>();
        private static BackgroundAudioPlayer _instance;

        private readonly BlockingCollection<Action<AudioPlayerAgent>> _agentCalls = new BlockingCollection<Action<AudioPlayerAgent>>();
        private readonly List<EventHandler> _foregroundHandlers = new List<EventHandler>();
        private readonly List<EventHandler> _agentHandlers = new List<EventHandler>();
        private readonly Timer _clock;
        private Thread _agentThread;
        private AudioPlayerAgent _agent;
        private AudioTrack _track;
        private PlayState _state = PlayState.Stopped;
        private TimeSpan _position;
        private DateTime _playingSince;
        private double _volume = 0.85;
        private Exception _error;
        private int _callsPending;

        private BackgroundAudioPlayer()
        {
            _clock = new Timer(_ => CheckTrackEnd(), null, 200, 200);
        }

        public static BackgroundAudioPlayer Instance
        {
            get
            {
                lock (Gate)
                {
                    return _instance ?? (_instance = new BackgroundAudioPlayer());
                }
            }
        }

        /// <summary>The agent type; read from WMAppManifest.xml when not set (host setting of this stand-in).</summary>
        public static Type AgentType { get; set; }

        /// <summary>How long a track plays when its length is not known (host setting of this stand-in).</summary>
        public static TimeSpan DefaultTrackLength { get; set; } = TimeSpan.FromSeconds(
            int.TryParse(System.Environment.GetEnvironmentVariable("BACKGROUND_AUDIO_TRACK_SECONDS"), out var seconds) && seconds > 0 ? seconds : 180);

        /// <summary>Whether the player reads the first bytes of a track's http source when it starts playing.</summary>
        public static bool FetchSources { get; set; } = true;

        /// <summary>True on the agent's thread and the work it starts (the agent's "process").</summary>
        public static bool IsAgentContext
        {
            get { return InAgent.Value; }
        }

        public event EventHandler PlayStateChanged
        {
            add
            {
                lock (Gate)
                {
                    (IsAgentContext ? _agentHandlers : _foregroundHandlers).Add(value);
                }
            }

            remove
            {
                lock (Gate)
                {
                    if (!_agentHandlers.Remove(value))
                    {
                        _foregroundHandlers.Remove(value);
                    }
                }
            }
        }

        public PlayState PlayerState
        {
            get
            {
                lock (Gate)
                {
                    return _state;
                }
            }
        }

        public AudioTrack Track
        {
            get
            {
                lock (Gate)
                {
                    return _track;
                }
            }

            set
            {
                lock (Gate)
                {
                    _track = value;
                    _position = TimeSpan.Zero;
                    _error = null;
                    if (value != null && value.Duration == TimeSpan.Zero)
                    {
                        value.Duration = DefaultTrackLength;
                    }
                }

                if (value == null)
                {
                    SetState(PlayState.Stopped);
                }
                else
                {
                    PhoneHostEvent("track " + value);
                    SetState(PlayState.TrackReady);
                }
            }
        }

        public TimeSpan Position
        {
            get
            {
                lock (Gate)
                {
                    return CurrentPosition();
                }
            }

            set
            {
                if (!IsAgentContext)
                {
                    QueueUserAction(UserAction.Seek, value);
                    return;
                }

                lock (Gate)
                {
                    _position = value;
                    _playingSince = DateTime.UtcNow;
                }
            }
        }

        public double Volume
        {
            get { return _volume; }
            set { _volume = Math.Max(0, Math.Min(1, value)); }
        }

        public double BufferingProgress
        {
            get { return PlayerState == PlayState.Buffering || PlayerState == PlayState.BufferingStarted ? 0.5 : 1.0; }
        }

        public bool CanPause
        {
            get { return Track != null; }
        }

        public bool CanSeek
        {
            get { return Track != null; }
        }

        public Exception Error
        {
            get { return _error; }
        }

        public void Play()
        {
            if (!IsAgentContext)
            {
                QueueUserAction(UserAction.Play, null);
                return;
            }

            AudioTrack track;
            lock (Gate)
            {
                track = _track;
                if (track == null || _state == PlayState.Playing)
                {
                    return;
                }

                _playingSince = DateTime.UtcNow;
            }

            SetState(PlayState.Playing);
            if (FetchSources)
            {
                FetchSource(track);
            }
        }

        public void Pause()
        {
            if (!IsAgentContext)
            {
                QueueUserAction(UserAction.Pause, null);
                return;
            }

            lock (Gate)
            {
                if (_track == null)
                {
                    return;
                }

                _position = CurrentPosition();
            }

            SetState(PlayState.Paused);
        }

        public void Stop()
        {
            if (!IsAgentContext)
            {
                QueueUserAction(UserAction.Stop, null);
                return;
            }

            lock (Gate)
            {
                _position = TimeSpan.Zero;
            }

            SetState(PlayState.Stopped);
        }

        public void SkipNext()
        {
            QueueUserAction(UserAction.SkipNext, null);
        }

        public void SkipPrevious()
        {
            QueueUserAction(UserAction.SkipPrevious, null);
        }

        public void FastForward()
        {
            if (!IsAgentContext)
            {
                QueueUserAction(UserAction.FastForward, null);
                return;
            }

            SetState(PlayState.FastForwarding);
        }

        public void Rewind()
        {
            if (!IsAgentContext)
            {
                QueueUserAction(UserAction.Rewind, null);
                return;
            }

            SetState(PlayState.Rewinding);
        }

        public void Close()
        {
            lock (Gate)
            {
                _track = null;
                _position = TimeSpan.Zero;
            }

            SetState(PlayState.Shutdown);
        }

        // ---- the phone's part: user actions from the volume control, waiting for the agent ------------------------

        /// <summary>A user action from the phone's volume control or lock screen (host entry point of this stand-in).</summary>
        public void RaiseUserAction(UserAction action, object param = null)
        {
            QueueUserAction(action, param);
        }

        /// <summary>Waits until the agent has handled every queued call (host helper of this stand-in).</summary>
        public bool WaitForAgent(TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (Volatile.Read(ref _callsPending) > 0)
            {
                if (DateTime.UtcNow > end)
                {
                    return false;
                }

                Thread.Sleep(10);
            }

            return true;
        }

        private TimeSpan CurrentPosition()
        {
            return _state == PlayState.Playing ? _position + (DateTime.UtcNow - _playingSince) : _position;
        }

        private void SetState(PlayState state)
        {
            AudioTrack track;
            lock (Gate)
            {
                if (_state == PlayState.Playing && state != PlayState.Playing)
                {
                    _position = CurrentPosition();
                }

                _state = state;
                track = _track;
            }

            PhoneHostEvent(state + (track != null ? ": " + track : string.Empty));
            RaisePlayStateChanged();
            QueueAgentCall(agent => agent.CallPlayStateChanged(this, track, state));
        }

        private void RaisePlayStateChanged()
        {
            List<EventHandler> agentHandlers;
            List<EventHandler> foregroundHandlers;
            lock (Gate)
            {
                agentHandlers = _agentHandlers.ToList();
                foregroundHandlers = _foregroundHandlers.ToList();
            }

            foreach (var handler in agentHandlers)
            {
                handler(this, EventArgs.Empty);
            }

            if (foregroundHandlers.Count > 0)
            {
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    foreach (var handler in foregroundHandlers)
                    {
                        handler(this, EventArgs.Empty);
                    }
                });
            }
        }

        private void QueueUserAction(UserAction action, object param)
        {
            PhoneHostEvent("user action " + action);
            var track = Track;
            QueueAgentCall(agent => agent.CallUserAction(this, track, action, param));
        }

        private void QueueAgentCall(Action<AudioPlayerAgent> call)
        {
            lock (Gate)
            {
                if (_agentThread == null)
                {
                    if (ResolveAgentType() == null)
                    {
                        return;
                    }

                    _agentThread = new Thread(RunAgent) { IsBackground = true, Name = "AudioPlayerAgent" };
                    _agentThread.Start();
                }
            }

            Interlocked.Increment(ref _callsPending);
            _agentCalls.Add(call);
        }

        private void RunAgent()
        {
            InAgent.Value = true;
            foreach (var call in _agentCalls.GetConsumingEnumerable())
            {
                try
                {
                    if (_agent == null || _agent.Aborted)
                    {
                        _agent = (AudioPlayerAgent)Activator.CreateInstance(ResolveAgentType(), true);
                        PhoneHostEvent("agent " + _agent.GetType().FullName + " loaded");
                    }

                    _agent.BeginCall();
                    call(_agent);
                    if (!_agent.WaitForCompletion(TimeSpan.FromSeconds(30)))
                    {
                        PhoneHostEvent("agent did not complete within 30 s; cancelled");
                        _agent.BeginCall();
                        _agent.CallCancel();
                        _agent = null;
                    }
                }
                catch (Exception ex)
                {
                    var reflection = ex as TargetInvocationException;
                    // The agent runs in a process of its own on the phone: its crash does not reach the app.
                    Console.Error.WriteLine("[agent unhandled] " + (reflection != null && reflection.InnerException != null ? reflection.InnerException : ex));
                    _agent = null;
                }
                finally
                {
                    Interlocked.Decrement(ref _callsPending);
                }
            }
        }

        private void CheckTrackEnd()
        {
            lock (Gate)
            {
                if (_state != PlayState.Playing || _track == null || CurrentPosition() < _track.Duration)
                {
                    return;
                }

                _position = _track.Duration;
            }

            SetState(PlayState.TrackEnded);
        }

        private void FetchSource(AudioTrack track)
        {
            var source = track.Source;
            if (source == null || !source.IsAbsoluteUri || (source.Scheme != Uri.UriSchemeHttp && source.Scheme != Uri.UriSchemeHttps))
            {
                return;
            }

            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                    using (var response = await client.GetAsync(source, HttpCompletionOption.ResponseHeadersRead))
                    {
                        response.EnsureSuccessStatusCode();
                    }
                }
                catch (Exception ex)
                {
                    bool current;
                    lock (Gate)
                    {
                        current = ReferenceEquals(_track, track);
                        if (current)
                        {
                            _error = ex;
                        }
                    }

                    if (current)
                    {
                        SetStateWithoutAgent(PlayState.Error);
                        QueueAgentCall(agent => agent.CallError(this, track, ex, false));
                    }
                }
            });
        }

        private void SetStateWithoutAgent(PlayState state)
        {
            lock (Gate)
            {
                _state = state;
            }

            PhoneHostEvent(state.ToString());
            RaisePlayStateChanged();
        }

        private static Type ResolveAgentType()
        {
            if (AgentType != null)
            {
                return AgentType;
            }

            foreach (var folder in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                var manifest = Path.Combine(folder, "WMAppManifest.xml");
                if (!File.Exists(manifest))
                {
                    continue;
                }

                var agent = XDocument.Load(manifest).Descendants()
                    .FirstOrDefault(e => e.Name.LocalName == "BackgroundServiceAgent" && (string)e.Attribute("Specifier") == "AudioPlayerAgent");
                if (agent == null)
                {
                    return null;
                }

                var typeName = (string)agent.Attribute("Type");
                var assemblyName = (string)agent.Attribute("Source");
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName, false)).FirstOrDefault(t => t != null);
                if (type == null && !string.IsNullOrEmpty(assemblyName))
                {
                    type = Assembly.Load(new AssemblyName(assemblyName)).GetType(typeName, false);
                }

                return AgentType = type;
            }

            return null;
        }

        private static void PhoneHostEvent(string text)
        {
            StandIn.WindowsPhone.PhoneHost.WriteEvent("audio", text);
        }
    }
}
