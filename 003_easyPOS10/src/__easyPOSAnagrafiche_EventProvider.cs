/*
 * Keeps the ConnServerIsDown event wired to the COM object. The finalizer unwires it with the same
 * steps as the other providers: unadvise each cookie, release the connection point, clear the
 * fields.
 */
using System.Runtime.InteropServices;

namespace easyPOS10
{
    /// <summary>
    /// Serves the event interface through add_/remove_. The finalizer is Dispose's cleanup too.
    /// </summary>
    sealed partial class __easyPOSAnagrafiche_EventProvider
    {
        /// <summary>
        /// The single event forwards to add_ConnServerIsDown and remove_ConnServerIsDown, so += and
        /// a direct add_ call are the same.
        /// </summary>
        event __easyPOSAnagrafiche_ConnServerIsDownEventHandler __easyPOSAnagrafiche_Event.ConnServerIsDown
        { add { add_ConnServerIsDown(value); } remove { remove_ConnServerIsDown(value); } }

        ~__easyPOSAnagrafiche_EventProvider()
        {
            lock (this)
            {
                try
                {
                    if (m_ConnectionPoint != null)
                    {
                        foreach (__easyPOSAnagrafiche_SinkHelper helper in m_aEventSinkHelpers)
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                    }
                }
                catch (System.Exception)
                {
                }
                // These are cleared outside the try, so a failure in Unadvise still leaves the
                // provider marked as cleaned up.
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
