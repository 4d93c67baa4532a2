// Stand-in support: peer handles of Java.Lang.Object instances (there is no Java VM; a handle is an id in this table).
using System;
using System.Collections.Generic;
using System.Threading;

namespace StandIn.Android
{
    public static class JavaPeers
    {
        private const long FirstHandle = 0x10000;
        private static long _next = FirstHandle;
        private static readonly Dictionary<IntPtr, WeakReference> Peers = new Dictionary<IntPtr, WeakReference>();

        public static IntPtr Register(object peer)
        {
            var handle = new IntPtr(Interlocked.Increment(ref _next));
            lock (Peers)
            {
                Peers[handle] = new WeakReference(peer);
                if (Peers.Count % 4096 == 0) Prune();
            }
            return handle;
        }

        public static void Attach(IntPtr handle, object peer)
        {
            lock (Peers)
            {
                Peers[handle] = new WeakReference(peer);
            }
        }

        public static bool IsStandInHandle(IntPtr handle)
        {
            return handle.ToInt64() > FirstHandle;
        }

        public static object Get(IntPtr handle)
        {
            if (handle == IntPtr.Zero) return null;
            lock (Peers)
            {
                return Peers.TryGetValue(handle, out var reference) ? reference.Target : null;
            }
        }

        private static void Prune()
        {
            var dead = new List<IntPtr>();
            foreach (var pair in Peers)
            {
                if (!pair.Value.IsAlive) dead.Add(pair.Key);
            }
            foreach (var handle in dead) Peers.Remove(handle);
        }
    }
}
