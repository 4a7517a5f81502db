/*
 * Declares the events of a local-data sync and how .NET code subscribes to them. __SyncroLocalData
 * gives the dispinterface calls by DispId, and the delegates mirror them one for one.
 * __SyncroLocalData_Event, through ComEventInterface, routes += and -= to
 * __SyncroLocalData_EventProvider. Message, value and flag arguments are by reference, so a
 * handler's assignments go back to the raiser.
 */
using System;
using System.Runtime.InteropServices;

namespace easyPOS10
{
    /// <summary>
    /// Source interface of the local-data sync; its Guid is the IID its event provider asks for.
    /// </summary>
    [Guid("4894B264-49CA-49B9-9B71-6737D7B92625")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(4240)]
    [ComImport]
    public interface __SyncroLocalData
    {
        /// <summary>
        /// The task list arrives as a SAFEARRAY marshaled by reference to System.Array. Its element
        /// type is known only at run time, and a handler may replace the whole array.
        /// </summary>
        [DispId(1)]
        void ListOfTasks([In][Out][MarshalAs(UnmanagedType.SafeArray)] ref Array tasks);
        [DispId(2)]
        void SyncroStart();
        /// <summary>
        /// value is a 16-bit short, so it carries only -32768 to 32767.
        /// </summary>
        [DispId(3)]
        void SyncroRunning([In][Out][MarshalAs(UnmanagedType.BStr)] ref string message, [In][Out] ref short value, [In][Out] ref bool flag);
        [DispId(4)]
        void SyncroNotifyIndex([In][Out][MarshalAs(UnmanagedType.BStr)] ref string name, [In][Out] ref KSincroLocalData kind, [In][Out] ref short value, [In][Out] ref bool flag);
        [DispId(5)]
        void SyncroEnd();
        [DispId(6)]
        void SyncroError([In][Out][MarshalAs(UnmanagedType.BStr)] ref string message);
    }

    /// <summary>
    /// ComVisible(false) keeps the delegates out of COM. Their parameters, ref included, must match
    /// the source methods above.
    /// </summary>
    [ComVisible(false)]
    public delegate void __SyncroLocalData_ListOfTasksEventHandler(ref Array tasks);
    [ComVisible(false)]
    public delegate void __SyncroLocalData_SyncroStartEventHandler();
    [ComVisible(false)]
    public delegate void __SyncroLocalData_SyncroRunningEventHandler(ref string message, ref short value, ref bool flag);
    [ComVisible(false)]
    public delegate void __SyncroLocalData_SyncroNotifyIndexEventHandler(ref string name, ref KSincroLocalData kind, ref short value, ref bool flag);
    [ComVisible(false)]
    public delegate void __SyncroLocalData_SyncroEndEventHandler();
    [ComVisible(false)]
    public delegate void __SyncroLocalData_SyncroErrorEventHandler(ref string message);

    [ComEventInterface(typeof(__SyncroLocalData), typeof(__SyncroLocalData_EventProvider))]
    [ComVisible(false)]
    [TypeLibType(16)]
    public interface __SyncroLocalData_Event
    {
        event __SyncroLocalData_ListOfTasksEventHandler ListOfTasks;
        event __SyncroLocalData_SyncroStartEventHandler SyncroStart;
        event __SyncroLocalData_SyncroRunningEventHandler SyncroRunning;
        event __SyncroLocalData_SyncroNotifyIndexEventHandler SyncroNotifyIndex;
        event __SyncroLocalData_SyncroEndEventHandler SyncroEnd;
        event __SyncroLocalData_SyncroErrorEventHandler SyncroError;
    }

    public enum KSincroLocalData
    {
    }
}
