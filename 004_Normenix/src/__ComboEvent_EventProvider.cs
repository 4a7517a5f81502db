/*
 * Routes the isOK notifications of a COM object to .NET handlers through a connection point.
 * add_isOK wraps each handler in a new __Due_ComboEvent_SinkHelper, advises it and records the
 * cookie, while remove_isOK unadvises the first helper whose delegate equals the handler. All
 * changes to the list and the connection point happen under a lock on the provider. The connection
 * point is found on the first add and released when the list empties, at finalization or on
 * Dispose, so a later add starts again from Init.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace Normenix
{
    /// <summary>
    /// COM calls isOK on this sink, and it passes the call on to the stored delegate when one is
    /// set.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __Due_ComboEvent_SinkHelper : __Due_ComboEvent
    {
        /// <summary>
        /// Set once per helper, to the single handler that helper was created for.
        /// </summary>
        public __Due_ComboEvent_isOKEventHandler m_isOKDelegate;

        /// <summary>
        /// The cookie returned by Advise, handed back to Unadvise on removal or cleanup.
        /// </summary>
        public int m_dwCookie;

        public void isOK()
        {
            if (m_isOKDelegate != null)
            {
                m_isOKDelegate();
            }
        }

        internal __Due_ComboEvent_SinkHelper()
        {
            m_dwCookie = 0;
            m_isOKDelegate = null;
        }
    }
    internal sealed class __Due_ComboEvent_EventProvider : __Due_ComboEvent_Event, IDisposable
    {
        /// <summary>
        /// Cast from the constructor argument, so an object that is not a container makes the
        /// constructor throw InvalidCastException.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null until Init runs and again after the final handler is removed; add_isOK uses it as
        /// the signal to call Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            IConnectionPoint ppCP = null;
            Guid riid = new Guid(new byte[]
            {
                19,
                172,
                211,
                97,
                119,
                249,
                141,
                69,
                129,
                38,
                224,
                176,
                147,
                164,
                206,
                242
            });
            // Finds the connection point for the byte-built interface id; the list is created only
            // here, so both fields come into being together.
            m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ppCP);
            m_ConnectionPoint = ppCP;
            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_isOK(__Due_ComboEvent_isOKEventHandler handler)
        {
            try
            {
                // The lock on this serializes adds, removes and the finalizer against each other.
                Monitor.Enter(this);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __Due_ComboEvent_SinkHelper sinkHelper = new __Due_ComboEvent_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
                sinkHelper.m_dwCookie = dwCookie;
                // Delegate.Combine with a null first argument returns the handler itself.
                sinkHelper.m_isOKDelegate = (__Due_ComboEvent_isOKEventHandler)Delegate.Combine(sinkHelper.m_isOKDelegate, handler);
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_isOK(__Due_ComboEvent_isOKEventHandler handler)
        {
            try
            {
                Monitor.Enter(this);
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    // The loop scans the helpers in insertion order and stops at the first one
                    // that matches.
                    for (int i = 0; i < count; i++)
                    {
                        __Due_ComboEvent_SinkHelper sinkHelper = (__Due_ComboEvent_SinkHelper)m_aEventSinkHelpers[i];
                        if (sinkHelper.m_isOKDelegate != null && sinkHelper.m_isOKDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Because count is the size before removal, a value of 1 means the
                            // last helper has just gone, so the provider releases the connection
                            // point and clears both fields.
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

        public __Due_ComboEvent_EventProvider(object pContainer)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)pContainer;
        }

        event __Due_ComboEvent_isOKEventHandler __Due_ComboEvent_Event.isOK
        {
            add { add_isOK(value); }
            remove { remove_isOK(value); }
        }

        /// <summary>
        /// The finalizer, which Dispose runs too: unadvises every sink still held and releases the
        /// connection point, ignoring failures.
        /// </summary>
        ~__Due_ComboEvent_EventProvider()
        {
            try
            {
                Monitor.Enter(this);
                if (m_ConnectionPoint != null)
                {
                    foreach (__Due_ComboEvent_SinkHelper sinkHelper in m_aEventSinkHelpers)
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
            GC.SuppressFinalize(this);
        }
    }
}
