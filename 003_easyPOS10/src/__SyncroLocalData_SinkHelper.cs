/*
 * Receives COM callbacks about local data synchronisation and passes each one to an optional .NET
 * delegate; the callbacks carry a task list, start, progress, a per-item notification, end and an
 * error message. Each method reads its slot once and calls the delegate only if it is set;
 * otherwise the callback is ignored.
 */
namespace easyPOS10
{

    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class __SyncroLocalData_SinkHelper : __SyncroLocalData
    {
        /// <summary>
        /// Six independent slots; any left null makes its callback a no-op.
        /// </summary>
        public __SyncroLocalData_ListOfTasksEventHandler? m_ListOfTasksDelegate = null;
        public __SyncroLocalData_SyncroStartEventHandler? m_SyncroStartDelegate = null;
        public __SyncroLocalData_SyncroRunningEventHandler? m_SyncroRunningDelegate = null;
        public __SyncroLocalData_SyncroNotifyIndexEventHandler? m_SyncroNotifyIndexDelegate = null;
        public __SyncroLocalData_SyncroEndEventHandler? m_SyncroEndDelegate = null;
        public __SyncroLocalData_SyncroErrorEventHandler? m_SyncroErrorDelegate = null;
        /// <summary>
        /// Holds the cookie the sink received from Advise, which Unadvise needs to detach it.
        /// </summary>
        public int m_dwCookie = 0;

        internal __SyncroLocalData_SinkHelper()
        {
        }

        /// <summary>
        /// tasks is an untyped System.Array passed by ref, so a handler may replace the whole array
        /// the caller sees.
        /// </summary>
        public void ListOfTasks(ref System.Array tasks)
        {
            var handler = m_ListOfTasksDelegate;
            if (handler != null)
            {
                handler(ref tasks);
                return;
            }
        }
        public void SyncroStart()
        {
            var handler = m_SyncroStartDelegate;
            if (handler != null)
            {
                handler();
                return;
            }
        }
        /// <summary>
        /// All three arguments are by ref; a handler can, for example, set flag, and the caller
        /// sees the new value.
        /// </summary>
        public void SyncroRunning(ref string message, ref short value, ref bool flag)
        {
            var handler = m_SyncroRunningDelegate;
            if (handler != null)
            {
                handler(ref message, ref value, ref flag);
                return;
            }
        }
        public void SyncroNotifyIndex(ref string name, ref KSincroLocalData kind, ref short value, ref bool flag)
        {
            var handler = m_SyncroNotifyIndexDelegate;
            if (handler != null)
            {
                handler(ref name, ref kind, ref value, ref flag);
                return;
            }
        }
        public void SyncroEnd()
        {
            var handler = m_SyncroEndDelegate;
            if (handler != null)
            {
                handler();
                return;
            }
        }
        public void SyncroError(ref string message)
        {
            var handler = m_SyncroErrorDelegate;
            if (handler != null)
            {
                handler(ref message);
                return;
            }
        }
    }
}
