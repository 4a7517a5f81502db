/*
 * Ends the sync-event subscription: under the instance's monitor, the finalizer unadvises every
 * sink cookie, releases the connection point and clears both fields.
 */
using System.Runtime.InteropServices;

namespace easyPOS10
{
    internal sealed partial class __SyncroLocalData_EventProvider
    {
        /// <summary>
        /// The override Dispose reaches through object.Finalize; the GC runs it too unless Dispose did.
        /// </summary>
        ~__SyncroLocalData_EventProvider()
        {
            lock (this)
            {
                try
                {
                    // Null means nothing was advised or cleanup already ran.
                    if (m_ConnectionPoint != null)
                    {
                        foreach (__SyncroLocalData_SinkHelper helper in m_aEventSinkHelpers)
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                    }
                }
                catch (System.Exception)
                {
                }
                // These are cleared even when an Unadvise or the release threw, so a second run
                // does not retry.
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
