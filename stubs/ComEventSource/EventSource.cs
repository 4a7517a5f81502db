// Stand-in for a COM server's event source (connection-point container); no COM server can be had here.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace ComEventSource
{
    /// <summary>Connection-point container to hand to tlbimp-style event providers (their ctor casts it to IConnectionPointContainer).</summary>
    public class EventSource : IConnectionPointContainer
    {
        private readonly object gate = new object();
        private readonly Dictionary<Guid, ConnectionPoint> points = new Dictionary<Guid, ConnectionPoint>();
        private readonly List<Guid> requested = new List<Guid>();

        /// <summary>Every IID passed to FindConnectionPoint, in call order (repeats included).</summary>
        public IReadOnlyList<Guid> Requested { get { lock (gate) return requested.ToArray(); } }

        /// <summary>Returns the connection point for the IID (one per IID, created on first request, kept after Marshal.ReleaseComObject).</summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            lock (gate) requested.Add(riid);
            ppCP = GetConnectionPoint(riid, true);
        }

        /// <summary>Not implemented.</summary>
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();

        /// <summary>The connection point for the IID; null if none exists yet, unless <paramref name="create"/> (not logged in Requested).</summary>
        public ConnectionPoint GetConnectionPoint(Guid iid, bool create = false)
        {
            lock (gate)
            {
                if (!points.TryGetValue(iid, out ConnectionPoint cp) && create)
                    points.Add(iid, cp = new ConnectionPoint(this, iid));
                return cp;
            }
        }

        /// <summary>
        /// Creates the provider that the event interface T names in [ComEventInterface], on this source: the runtime's
        /// part when a caller subscribes through T, which Mono does not do.
        /// </summary>
        public T Provider<T>()
        {
            Type provider = typeof(T).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
            return (T)Activator.CreateInstance(provider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this }, null);
        }

        /// <summary>Number of sinks advised on the IID's connection point (0 if none).</summary>
        public int SinkCount(Guid iid) => GetConnectionPoint(iid)?.SinkCount ?? 0;

        /// <summary>Raises eventName on every sink advised for the IID (see ConnectionPoint.Raise); returns args with by-ref results.</summary>
        public object[] Raise(Guid iid, string eventName, params object[] args)
        {
            ConnectionPoint cp = GetConnectionPoint(iid);
            return cp == null ? (args ?? new object[0]) : cp.Raise(eventName, args);
        }
    }
}
