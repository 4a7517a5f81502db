/*
 * Connects the ConnServerIsDown COM event of an easyPOSAnagrafiche object to .NET delegates. The
 * event provider looks up the connection point on the first subscription, advises one sink helper
 * per added handler and keeps the helpers in a list. When the source fires the event, each advised
 * helper calls its delegate. Removing the last helper releases the connection point so a later add
 * binds again.
 */
namespace easyPOS10
{

    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags)((int)System.Runtime.InteropServices.TypeLibTypeFlags.FHidden))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class __easyPOSAnagrafiche_SinkHelper : __easyPOSAnagrafiche
    {

        /// <summary>
        /// Null until add_ConnServerIsDown assigns it; with no delegate the callback does nothing.
        /// </summary>
        public __easyPOSAnagrafiche_ConnServerIsDownEventHandler? m_ConnServerIsDownDelegate = null;
        public int m_dwCookie = 0;

        internal __easyPOSAnagrafiche_SinkHelper()
        {
        }

        /// <summary>
        /// Takes no arguments, so subscribers learn only that the event fired.
        /// </summary>
        public void ConnServerIsDown()
        {
            var handler = m_ConnServerIsDownDelegate;
            if (handler != null)
            {
                handler();
                return;
            }
        }
    }

    sealed partial class __easyPOSAnagrafiche_EventProvider : __easyPOSAnagrafiche_Event, System.IDisposable
    {

        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer? m_ConnectionPointContainer = null;
        private System.Collections.ArrayList? m_aEventSinkHelpers = null;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint? m_ConnectionPoint = null;

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // Fixed IID of the outgoing interface to connect to; a failing lookup throws and
            // leaves both fields null, so the next add retries.
            System.Guid iid = new System.Guid(new byte[] { 112, 193, 96, 222, 251, 231, 149, 77, 170, 240, 190, 42, 242, 61, 223, 165 });
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)m_ConnectionPointContainer).FindConnectionPoint(ref iid, out connectionPoint);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)(connectionPoint);
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Under the lock, lazily initialises, advises a new helper, then records its cookie and
        /// handler and lists it; each call adds a separate sink, even for a delegate already added.
        /// </summary>
        public void add_ConnServerIsDown(__easyPOSAnagrafiche_ConnServerIsDownEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __easyPOSAnagrafiche_SinkHelper helper = new __easyPOSAnagrafiche_SinkHelper();
                int cookie = (int)(0);
                (m_ConnectionPoint!).Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ConnServerIsDownDelegate = handler;
                (m_aEventSinkHelpers!).Add(helper);
            }
        }

        public void remove_ConnServerIsDown(__easyPOSAnagrafiche_ConnServerIsDownEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = ((System.Collections.ArrayList)(m_aEventSinkHelpers)).Count;
                    for (int i = (int)(0); i < count; i++)
                    {
                        __easyPOSAnagrafiche_SinkHelper helper = (__easyPOSAnagrafiche_SinkHelper)(((System.Collections.ArrayList)(m_aEventSinkHelpers))[i]!);
                        // True only when the helper's slot is non-null and equals handler; just
                        // the first match is removed per call.
                        if (!((helper.m_ConnServerIsDownDelegate == null) || !(helper.m_ConnServerIsDownDelegate.Equals(handler))))
                        {
                            ((System.Collections.ArrayList)(m_aEventSinkHelpers)).RemoveAt(i);
                            (m_ConnectionPoint!).Unadvise(helper.m_dwCookie);
                            // count is the size before removal: with two helpers (count 2) the
                            // point stays, with one (count 1) it is released and both fields
                            // reset.
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint?)(m_ConnectionPoint));
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the container only; the cast throws if the object does not implement
        /// IConnectionPointContainer.
        /// </summary>
        public __easyPOSAnagrafiche_EventProvider(object RCWObj)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)RCWObj;
        }

        public void Dispose()
        {
            // C# calls no Finalize by name; Invoke dispatches virtually to this type's finalizer.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Prevents the finalizer just run through reflection from running again during garbage
            // collection.
            System.GC.SuppressFinalize(this);
        }
    }
}
