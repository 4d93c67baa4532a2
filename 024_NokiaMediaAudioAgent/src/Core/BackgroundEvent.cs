/*
 * Carries messages of type TMessage between any code, including other processes, that opens the
 * same event name. Raise serialises each message to JSON, writes it as a file under Events/<name>
 * and then sets a named event. A subscription waits on that event in a thread-pool loop; when
 * signalled, it reads every pending file, deletes the folder and pushes the messages into an Rx
 * subject. A named mutex keyed by the event name is held while writing, reading and deleting, so a
 * reader never removes the folder while a writer is adding to it. Subscribe also drains pending
 * files at once, so messages raised before anyone subscribed still get delivered.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Phone.Reactive;
using Newtonsoft.Json.Linq;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Serialisation;
using Nokia.Utilities.Threading;
using Nokia.Media.AudioAgent.Core.DependencyInjection;
using ZMedia;
using System.Threading;

namespace Nokia.Media.AudioAgent.Core
{
    public class BackgroundEvent<TMessage> : IBackgroundEvent<TMessage>
    {
        /// <summary>
        /// Root folder, relative to the serialiser's storage, under which each event name gets its
        /// own subfolder of pending message files.
        /// </summary>
        private const string EventsFolder = "Events";
        private readonly System.Func<JToken, TMessage> _fromJToken;
        private readonly System.Threading.Mutex _eventLock;
        private readonly string _name;
        private readonly ISerialiser _serialiser;
        private readonly Func<TMessage, JToken> _toJToken;
        /// <summary>
        /// When true, subscribers share a BehaviorSubject. Each new observer then immediately
        /// receives the latest delivered message, or default(TMessage) if none has been delivered
        /// yet.
        /// </summary>
        private readonly bool _replayLastEvent;

        /// <summary>
        /// Created by the first Subscribe and reused by later ones, so each instance has a single
        /// listening loop.
        /// </summary>
        private BackgroundEventSubScription _backgroundEventSub;
        private NamedEvent _namedEvent;

        internal BackgroundEvent(string name, ISerialiser serialiser, Func<TMessage, JToken> toJToken = null, Func<JToken, TMessage> fromJToken = null, bool replayLastEvent = false)
        {
            _replayLastEvent = replayLastEvent;
            // Throws when exactly one converter is given. For example, toJToken set and fromJToken
            // null gives true != false. When neither is given, Json.NET's ToObject and FromObject
            // are used in both directions.
            if (fromJToken == null != (toJToken == null))
            {
                throw new ArgumentException("If you provide a converter method, you must provide a convert back method.");
            }

            if (fromJToken != null)
            {
                _fromJToken = fromJToken;
            }
            else
            {
                _fromJToken = token => token.ToObject<TMessage>();
            }

            if (null != toJToken)
            {
                _toJToken = toJToken;
            }
            else
            {
                _toJToken = message => JToken.FromObject(message);
            }

            // Named mutex shared by every BackgroundEvent with this name. It is held while opening
            // the named event, so two instances starting together don't each create their own.
            _eventLock = MutexFactory.Create(false, "BackgroundEvent." + name);

            try
            {
                _eventLock.WaitOne();
            }
            catch
            {
            }

            try
            {
                _name = name;
                // Opens the named event if another instance already created it; otherwise creates
                // it.
                if (!NamedEvent.TryOpen(name, out _namedEvent))
                {
                    _namedEvent = new NamedEvent(name, true);
                }
                _serialiser = serialiser;
            }
            finally
            {
                _eventLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Disposing the subscription only clears its Listening flag, so its loop ends once its
        /// current wait returns.
        /// </summary>
        public void Dispose()
        {
            _namedEvent.Dispose();
            _namedEvent = null;
            _eventLock.Dispose();

            if (_backgroundEventSub != null)
            {
                _backgroundEventSub.Dispose();
            }
        }

        public void Raise(TMessage message)
        {
            try
            {
                try
                {
                    _eventLock.WaitOne();
                }
                catch (Exception waitOneException)
                {
                    Logger.Warning(this, "Exception caught while waiting for _eventLock mutex in Raise() method: {0}", waitOneException.Message);
                }

                var eventFolder = Path.Combine(EventsFolder, _name);

                _serialiser.EnsureFolderExists(eventFolder);

                // The file name is UTC ticks, a hyphen and a 32-hex-digit GUID, as in <ticks>-<32
                // hex digits>. The GUID keeps two raises within the same tick from writing to the
                // same file.
                _serialiser.WriteJToken(Path.Combine(eventFolder, DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture) + "-" + Guid.NewGuid().ToString("N")), _toJToken.Invoke(message));
                // Set only after the file is written, so a reader woken by the signal finds the
                // new message.
                _namedEvent.Set();
            }
            catch
            {
                if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
                // Rethrows after breaking into an attached debugger; the finally still releases
                // the mutex.
                throw;
            }
            finally
            {
                _eventLock.ReleaseMutex();
            }
        }

        public IDisposable Subscribe(IObserver<TMessage> observer)
        {
            if (null == _backgroundEventSub)
            {
                // The subscription gets RaiseSignaled as its callback, so all reading and deleting
                // of files happens under this instance's mutex.
                _backgroundEventSub = new BackgroundEventSubScription(_namedEvent, RaiseSignaled, _replayLastEvent);
            }

            return _backgroundEventSub.Subscribe(observer);
        }

        private void RaiseSignaled(ISubject<TMessage> subject)
        {
            var eventFolder = Path.Combine(EventsFolder, _name);
            try
            {
                try
                {
                    _eventLock.WaitOne();
                }
                catch (Exception waitOneException)
                {
                    Logger.Warning(this, "Exception caught while waiting for _eventLock mutex in RaiseSignaled method: {0}", waitOneException.Message);
                }

                // Returns early when no subscription has been stored yet, for example if the wait
                // loop fires before Subscribe has assigned _backgroundEventSub. The finally still
                // releases the mutex.
                if (_backgroundEventSub == null) return;

                // Reads every file in the folder, drops tokens that read as null and converts the
                // rest. ToList forces all reads to finish before the folder is deleted.
                var messages = _serialiser.FilesInPath(eventFolder, "*")
                                .Select(file => _serialiser.ReadJToken(file))
                                .Where(m => m != null)
                                .Select(_fromJToken)
                                .ToList();

                if (messages.Any())
                {
                    // The folder is deleted before delivery, so each message is handed out once
                    // even if an observer throws. When there are no messages, the folder is left
                    // in place.
                    _serialiser.DestroyFolder(eventFolder);
                    foreach (var item in messages.Where(m => m != null))
                    {
                        subject.OnNext(item);
                    }
                }
            }
            catch
            {
                if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
                // On any failure the whole folder is deleted, so an unreadable file is not retried
                // on every later signal; the messages it held are dropped.
                _serialiser.DestroyFolder(eventFolder);
                throw;
            }
            finally
            {
                _eventLock.ReleaseMutex();
            }
        }

        private class BackgroundEventSubScription : IObservable<TMessage>, IDisposable
        {
            private readonly Action<ISubject<TMessage>> _raiseSignaled;
            private readonly ISubject<TMessage> _subject;
            private readonly NamedEvent _namedEvent;

            public BackgroundEventSubScription(NamedEvent namedEvent, Action<ISubject<TMessage>> raiseSignaled, bool replayLastevent = false)
            {
                _namedEvent = namedEvent;
                Listening = true;
                _raiseSignaled = raiseSignaled;
                // Plain Subject for normal delivery; a BehaviorSubject seeded with
                // default(TMessage) when replay is requested.
                _subject = !replayLastevent ? new Subject<TMessage>() : (ISubject<TMessage>)new BehaviorSubject<TMessage>(default(TMessage));

                // Background loop that waits on the named event; an error from the wait ends the
                // loop for good, while an error from the read is logged and listening continues.
                ThreadPool.QueueUserWorkItem(async param =>
                {
                    while (Listening)
                    {
                        try
                        {
                            var result = await _namedEvent.WaitAsync();
                            // Checked again after the wait, so a Dispose that happens during the
                            // wait stops delivery for that signal.
                            if (Listening)
                            {
                                try
                                {
                                    await Task.Run(() => RaiseSignaled());
                                }
                                catch (Exception signalException)
                                {
                                    Logger.Warning(this, "Exception caught while delivering background event messages: {0}", signalException.Message);
                                }
                            }
                        }
                        catch
                        {
                            break;
                        }
                    }
                });
            }

            private bool Listening { get; set; }

            public void Dispose()
            {
                Listening = false;
            }

            public IDisposable Subscribe(IObserver<TMessage> observer)
            {
                // The observer is attached before draining, so messages already pending in the
                // folder reach it too.
                var disposable = _subject.Subscribe(observer);

                try
                {
                    _raiseSignaled(_subject);
                }
                catch (Exception knownException)
                {
                    // Draining failures are logged as known exceptions instead of thrown, so
                    // Subscribe still returns the observer's subscription.
                    var logger = Kernel_MusicClientLogger.Get(0);
                    logger.Log(new InvalidOperationException("Exception caught during BackgroundEvent.Subscribe()", knownException), ClientLogCategory.KnownException);
                }

                return disposable;
            }

            private void RaiseSignaled()
            {
                _raiseSignaled(_subject);
            }
        }
    }
}
