using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Discovery.Common;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Device.Location;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// DeviceStatusListener
    /// A special listener that encapsulates multiple other listeners.
    /// Start/Stop all the listeners managed by this class and
    /// Handles the event of the managed listener
    /// </summary>
    public class DeviceStatusListener : IChannelListener
    {
        private readonly object syncRoot = new object();

        /// <summary>
        /// Channel listeners managed by this class.
        /// </summary>
        private List<IChannelListener> listeners;

        /// <summary>
        /// Subscribes to every child listener, so any child's ChannelEvent is re-raised from this
        /// object. The input list is copied, so later changes to it do not affect the managed set.
        /// </summary>
        public DeviceStatusListener(List<IChannelListener> inListeners)
        {
            listeners = new List<IChannelListener>();

            foreach (var listener in inListeners)
            {
                listeners.Add(listener);
                listener.ChannelEvent += ChildChannelEvent;
            }
            
        }
        
        public event ChannelActivity ChannelEvent;

        public string Identifier
        {
            get
            {
                return "MainChannelListener";
            }
        }

        public bool IsListening
        {
            get
            {
                // True if at least one child is listening, so Start returns early even when only
                // some children are running.
                return listeners.Any(li => li.IsListening == true);
            }
        }

        /// <summary>
        /// Starts all the managed channel listeners
        /// </summary>
        public void Start()
        {
            // Runs on a background task, so Start returns before any child has started and the
            // final trace reports the state later.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                Tracer.Trace("DeviceStatusListener: Preparing to start channels");

                // Already started
                if (this.IsListening)
                {
                    Tracer.Trace("DeviceStatusListener: Channels already listened");
                    return;
                }

                // TryEnter without waiting: a second Start that overlaps a running one returns at
                // once instead of queuing behind it.
                if (!System.Threading.Monitor.TryEnter(this.syncRoot))
                {
                    Tracer.Trace("DeviceStatusListener: Process already ongoing");
                    return;
                }

                Tracer.Trace("DeviceStatusListener: Starting");

                try
                {
                    // A child that throws is traced and the loop goes on, so the children after it
                    // are still started. The lock is still released by the finally block.
                    foreach (var listener in listeners)
                    {
                        try
                        {
                            listener.Start();
                        }
                        catch (System.Exception ex)
                        {
                            Tracer.Trace("DeviceStatusListener: Failed to start " + listener.Identifier + ": " + ex);
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this.syncRoot);
                }

                
                Tracer.Trace("DeviceStatusListener: Channels started " + IsListening);
            });
            
        }

        /// <summary>
        /// Handler for managed channel event.
        /// </summary>
        private void ChildChannelEvent(object sender, ChannelActivityEventArgs e)
        {
            // With no subscribers the child event is dropped. The sender is replaced by this
            // object, so handlers never see which child raised it.
            if (this.ChannelEvent != null)
            {
                ChannelEvent(this, e);
            }
        }
    }
}
