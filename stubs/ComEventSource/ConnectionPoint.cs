// Stand-in for a COM server's event source (connection-point container); no COM server can be had here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace ComEventSource
{
    /// <summary>A connection point for one event interface (IID); a COM object, so Marshal.ReleaseComObject accepts it.</summary>
    public class ConnectionPoint : ComObjectBase, IConnectionPoint
    {
        /// <summary>HRESULT CONNECT_E_NOCONNECTION, thrown by Unadvise for an unknown cookie.</summary>
        public const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

        static ConnectionPoint()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(_ => Marshal.GetIUnknownForObject(new object()));
        }

        // Mono: callers hold a COM proxy; only calls dispatched through it (callvirt) reach the real object. Members are
        // virtual because C# emits a plain `call` for non-virtual ones after `?.`, which runs them on the proxy (SIGSEGV).
        // Fields are private: read from outside, they go through the proxy and fail.
        private readonly object gate = new object();
        private readonly SortedDictionary<int, object> sinks = new SortedDictionary<int, object>();
        private readonly IConnectionPointContainer container;
        private readonly Guid iid;
        private int nextCookie = 1;

        /// <summary>Creates a connection point for <paramref name="iid"/> belonging to <paramref name="container"/>.</summary>
        public ConnectionPoint(IConnectionPointContainer container, Guid iid)
        {
            this.container = container;
            this.iid = iid;
        }

        /// <summary>The event (sink) interface IID this connection point serves.</summary>
        public virtual Guid Iid { get => iid; }

        /// <summary>Number of sinks currently advised.</summary>
        public virtual int SinkCount { get { lock (gate) return sinks.Count; } }

        /// <summary>Snapshot of the advised sinks, in cookie order.</summary>
        public virtual object[] Sinks { get { lock (gate) return sinks.Values.ToArray(); } }

        /// <summary>Cookies of the advised sinks, in order.</summary>
        public virtual int[] Cookies { get { lock (gate) return sinks.Keys.ToArray(); } }

        /// <summary>Stores the sink under a fresh cookie (1, 2, ...).</summary>
        public virtual void Advise(object pUnkSink, out int pdwCookie)
        {
            if (pUnkSink == null) throw new ArgumentNullException(nameof(pUnkSink));
            lock (gate) { pdwCookie = nextCookie++; sinks.Add(pdwCookie, pUnkSink); }
        }

        /// <summary>Removes the sink advised under the cookie; COMException (CONNECT_E_NOCONNECTION) if unknown.</summary>
        public virtual void Unadvise(int dwCookie)
        {
            lock (gate)
                if (!sinks.Remove(dwCookie))
                    throw new COMException("No connection for cookie " + dwCookie, CONNECT_E_NOCONNECTION);
        }

        /// <summary>Returns the IID.</summary>
        public virtual void GetConnectionInterface(out Guid pIID) => pIID = iid;

        /// <summary>Returns the owning container.</summary>
        public virtual void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => ppCPC = container;

        /// <summary>Not implemented.</summary>
        public virtual void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();

        /// <summary>Calls <paramref name="eventName"/> on every advised sink through its interface whose GUID is the IID; returns <paramref name="args"/> (by-ref results included).</summary>
        public virtual object[] Raise(string eventName, params object[] args)
        {
            args = args ?? new object[0];
            foreach (object sink in Sinks)
            {
                Type itf = sink.GetType().GetInterfaces().FirstOrDefault(t => t.GUID == iid)
                    ?? throw new InvalidOperationException(sink.GetType() + " implements no interface with GUID " + iid);
                MethodInfo m = itf.GetMethod(eventName)
                    ?? throw new MissingMethodException(itf.FullName, eventName);
                try { m.Invoke(sink, args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            return args;
        }
    }
}
