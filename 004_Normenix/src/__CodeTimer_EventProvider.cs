/*
 * Connects .NET handlers to the OnTimer notifications of a COM timer through its connection point.
 * Each added handler gets its own __CodeTimer_SinkHelper, which is registered with Advise, and its
 * cookie is kept for Unadvise. The helpers sit in a list guarded by a lock on the provider. The
 * connection point is looked up on the first add and released when the last handler is removed or
 * the provider is finalized or disposed; a later add then looks it up again.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace Normenix
{
    /// <summary>
    /// This is the sink object COM calls back on: it implements the __CodeTimer source interface
    /// and forwards OnTimer to its delegate.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __CodeTimer_SinkHelper : __CodeTimer
    {
        /// <summary>
        /// Holds exactly one handler, because add_OnTimer combines a null delegate with it.
        /// </summary>
        public __CodeTimer_OnTimerEventHandler m_OnTimerDelegate;

        /// <summary>
        /// The Advise cookie, which is needed to Unadvise this sink later.
        /// </summary>
        public int m_dwCookie;

        public void OnTimer()
        {
            // A helper whose delegate is null ignores the callback.
            if (m_OnTimerDelegate != null)
            {
                m_OnTimerDelegate();
            }
        }

        internal __CodeTimer_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnTimerDelegate = null;
        }
    }
    internal sealed class __CodeTimer_EventProvider : __CodeTimer_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Null before the first add and after the last removal, together with m_ConnectionPoint.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            IConnectionPoint ppCP = null;
            // The source interface id is built from bytes, and FindConnectionPoint looks it up in
            // the container.
            Guid riid = new Guid(new byte[]
            {
                102,
                36,
                192,
                182,
                72,
                216,
                98,
                68,
                177,
                48,
                49,
                2,
                152,
                131,
                178,
                19
            });
            m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ppCP);
            m_ConnectionPoint = ppCP;
            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_OnTimer(__CodeTimer_OnTimerEventHandler handler)
        {
            try
            {
                Monitor.Enter(this);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __CodeTimer_SinkHelper sinkHelper = new __CodeTimer_SinkHelper();
                int dwCookie = 0;
                // Advise runs before the helper is listed, so if it throws, nothing is recorded.
                m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
                sinkHelper.m_dwCookie = dwCookie;
                // Adding the same handler twice creates two helpers and two advisories, so that
                // handler runs twice per callback.
                sinkHelper.m_OnTimerDelegate = (__CodeTimer_OnTimerEventHandler)Delegate.Combine(sinkHelper.m_OnTimerDelegate, handler);
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnTimer(__CodeTimer_OnTimerEventHandler handler)
        {
            try
            {
                Monitor.Enter(this);
                if (m_aEventSinkHelpers != null)
                {
                    // count is taken before RemoveAt, and the break right after the removal keeps
                    // the loop from indexing past the shrunk list.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __CodeTimer_SinkHelper sinkHelper = (__CodeTimer_SinkHelper)m_aEventSinkHelpers[i];
                        // Delegate equality compares target and method, and only the first match
                        // is removed, so a handler added twice needs two removes.
                        if (sinkHelper.m_OnTimerDelegate != null && sinkHelper.m_OnTimerDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // count is the size before removal, so count 1 means the list is now
                            // empty; for example, with one helper, count is 1, zero remain, and
                            // the connection point is released.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject((object)m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public __CodeTimer_EventProvider(object pContainer)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)pContainer;
        }

        event __CodeTimer_OnTimerEventHandler __CodeTimer_Event.OnTimer
        {
            add { add_OnTimer(value); }
            remove { remove_OnTimer(value); }
        }

        /// <summary>
        /// The finalizer, which Dispose runs too: unadvises every sink still held and releases the
        /// connection point, ignoring failures.
        /// </summary>
        ~__CodeTimer_EventProvider()
        {
            try
            {
                Monitor.Enter(this);
                if (m_ConnectionPoint != null)
                {
                    foreach (__CodeTimer_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject((object)m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void Dispose()
        {
            // C# calls no Finalize by name; Invoke dispatches virtually to this type's finalizer.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // SuppressFinalize runs after the cleanup, so the GC does not run the finalizer a
            // second time.
            GC.SuppressFinalize(this);
        }
    }
}
