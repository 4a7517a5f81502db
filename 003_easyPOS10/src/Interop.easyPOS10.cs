/*
 * Bridges a COM object's connection-point events into six .NET events, and declares COM-imported
 * classes whose extern methods are forwarded to the component. The first handler added to any
 * event fetches one connection point from the object's container. Every added handler then gets
 * its own sink helper, registered with Advise and kept with its cookie in one shared list.
 * Removing a handler unadvises its helper; removing the last one releases the connection point, so
 * the next add starts over. The imported classes AnagraficaScontiClass, BancaClienteClass and
 * BuonoPastoClass expose extern methods and get_/set_ accessor pairs sharing a DispId, each call
 * going to the COM object.
 */
namespace easyPOS10 {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;
    
    
    internal sealed partial class __SyncroLocalData_EventProvider : __SyncroLocalData_Event, IDisposable {
        
        /// <summary>
        /// Container obtained from the COM object in the constructor. Init only reads it to look up
        /// the connection point, and nothing in this class replaces or releases it, so the same
        /// container serves every re-initialisation.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per added handler, across all six events, in the order they were
        /// added. It is null before the first add and is set back to null when the last helper is
        /// removed, so remove treats null as nothing subscribed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Doubles as the initialised flag: each add calls Init while this is null, and it goes
        /// back to null once the last helper is removed and the connection point released.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for one event interface and starts an empty helper list.
        /// It runs only from the add accessors, with the lock on this instance already held.
        /// </summary>
        private void Init() {
            IConnectionPoint pCP;
            // The interface identifier is built from this fixed 16-byte array and passed by
            // reference to FindConnectionPoint. It decides which of the container's outgoing
            // interfaces is connected for all six events.
            System.Guid g = new System.Guid(new byte[16] {
                    0x64,0xB2,0x94,0x48,0xCA,
                    0x49,0xB9,0x49,0x9B,0x71,
                    0x67,0x37,0xD7,0xB9,0x26,0x25});
            // Each run of Init asks the container again, so after the connection point has been
            // released a later add gets a new one from the same container.
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
            m_ConnectionPoint = ((IConnectionPoint)(pCP));
            // A fresh list is created on every run. Removal nulls the list in the same step that
            // releases the connection point, so the two are rebuilt together here.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// ListOfTasks has custom add and remove accessors with no backing delegate field: every
        /// handler added becomes its own COM Advise on the shared connection point.
        /// </summary>
        public event __SyncroLocalData_ListOfTasksEventHandler ListOfTasks {
            add {
                // Locks on the provider itself, the lock every accessor of all six events takes,
                // so adds and removes on different events never interleave over the shared list
                // and connection point.
                System.Threading.Monitor.Enter(this);
                try {
                    // Lazy setup: the connection point is fetched only on the first add to any
                    // event, or on the next add after the last handler was removed.
                    if ((m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    // A new helper is made per handler, even when the same delegate is added
                    // twice. Two adds then mean two advises and two list entries, and one remove
                    // takes out only the first.
                    __SyncroLocalData_SinkHelper helper = new __SyncroLocalData_SinkHelper();
                    int cookie = 0;
                    // Advise registers the helper as the sink and yields a cookie naming that
                    // registration. The cookie is stored on the helper because Unadvise needs it
                    // later.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_ListOfTasksDelegate = value;
                    // The helper enters the list only after Advise has returned, so a throwing
                    // Advise leaves the list as it was while the finally block still frees the
                    // lock.
                    m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    // Exit sits in finally so the lock is released even when Init or Advise
                    // throws; otherwise later adds and removes on other threads would block on it.
                    System.Threading.Monitor.Exit(this);
                }
            }
            // Removal scans the shared list for the first helper whose ListOfTasks slot equals the
            // given delegate; helpers with a null slot are skipped.
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    // A null list means no handler is currently subscribed on any event, either
                    // because none was ever added or because the last was removed, so removal does
                    // nothing.
                    if ((m_aEventSinkHelpers != null)) {
                        // count is captured before any removal. It is the list size on entry and
                        // is reused below to decide whether the matched helper was the only one
                        // left.
                        int count = m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < count)) {
                            do 
                                {
                                    __SyncroLocalData_SinkHelper helper = ((__SyncroLocalData_SinkHelper)(m_aEventSinkHelpers[index]));
                                    // Delegate.Equals compares delegate type, target and method
                                    // list, so a handler rebuilt from the same method on the same
                                    // object still matches. When nothing matches, the loop runs
                                    // out and the state is unchanged.
                                    if (((helper.m_ListOfTasksDelegate != null) 
                                                && helper.m_ListOfTasksDelegate.Equals(value))) {
                                        m_aEventSinkHelpers.RemoveAt(index);
                                        // The saved cookie identifies only this helper's
                                        // registration, so the other helpers stay advised on the
                                        // same connection point.
                                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                        // Example: with three helpers, count is 3, so after
                                        // removing one the other two keep the connection point and
                                        // the scan stops. With a single helper, count is 1 and
                                        // execution falls through to the full teardown.
                                        if ((count > 1)) {
                                            break;
                                        }
                                        // Teardown after the last helper: the provider's reference
                                        // to the connection point's runtime wrapper is released
                                        // and both fields are nulled, so the next add goes through
                                        // Init again.
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                        m_ConnectionPoint = null;
                                        m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    // The index advances only on a miss. Every match ends in
                                    // break, so the list is never read again after it shrinks.
                                    index = (index + 1);
                                }
                            while ((index < count));
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// SyncroStart follows the same scheme as ListOfTasks, sharing its lock, connection point
        /// and helper list, but keeps the handler in the helper's SyncroStart slot.
        /// </summary>
        public event __SyncroLocalData_SyncroStartEventHandler SyncroStart {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    // Because the check is on the shared connection point, a SyncroStart add after
                    // a ListOfTasks add reuses the existing connection point instead of looking it
                    // up again.
                    if ((m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    __SyncroLocalData_SinkHelper helper = new __SyncroLocalData_SinkHelper();
                    int cookie = 0;
                    // Each helper carries a single delegate, so a caller subscribing to both
                    // SyncroStart and ListOfTasks ends up with two helpers, two advises and two
                    // cookies on one connection point.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    // Only the SyncroStart slot is filled here, which is how the remove accessor
                    // tells this helper apart from helpers made for other events.
                    helper.m_SyncroStartDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    // Removing a handler that was never added, or removing after everything was
                    // torn down, changes nothing and raises no error on this path.
                    if ((m_aEventSinkHelpers != null)) {
                        int count = m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < count)) {
                            do 
                                {
                                    __SyncroLocalData_SinkHelper helper = ((__SyncroLocalData_SinkHelper)(m_aEventSinkHelpers[index]));
                                    // Only the SyncroStart slot is compared, so the first helper
                                    // holding an equal SyncroStart delegate is the one unadvised,
                                    // wherever it sits in the shared list.
                                    if (((helper.m_SyncroStartDelegate != null) 
                                                && helper.m_SyncroStartDelegate.Equals(value))) {
                                        m_aEventSinkHelpers.RemoveAt(index);
                                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                        // Example with mixed events: one ListOfTasks helper and
                                        // one SyncroStart helper give count 2, so removing the
                                        // SyncroStart handler keeps the connection point alive for
                                        // the other. Teardown needs a list of exactly one.
                                        if ((count > 1)) {
                                            break;
                                        }
                                        // ReleaseComObject drops this provider's reference on the
                                        // runtime wrapper. Nulling the field right after means no
                                        // later accessor call reaches the released wrapper.
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                        m_ConnectionPoint = null;
                                        m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    index = (index + 1);
                                }
                            while ((index < count));
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// SyncroRunning uses the same per-handler advise scheme, storing its handler in the
        /// helper's SyncroRunning slot.
        /// </summary>
        public event __SyncroLocalData_SyncroRunningEventHandler SyncroRunning {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    // A helper is made per handler even when SyncroRunning already has helpers, so
                    // Advise is called once per handler, not once per event.
                    __SyncroLocalData_SinkHelper helper = new __SyncroLocalData_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    // The handler is stored in the SyncroRunning slot; the other slots of this
                    // helper are left as created.
                    helper.m_SyncroRunningDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((m_aEventSinkHelpers != null)) {
                        // The count taken here stays fixed for the loop even though a match
                        // shrinks the list; this causes no stale read because a match always ends
                        // the loop.
                        int count = m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < count)) {
                            do 
                                {
                                    __SyncroLocalData_SinkHelper helper = ((__SyncroLocalData_SinkHelper)(m_aEventSinkHelpers[index]));
                                    // A helper matches only when its SyncroRunning slot holds a
                                    // delegate equal to the one being removed; helpers with a null
                                    // slot here are passed over.
                                    if (((helper.m_SyncroRunningDelegate != null) 
                                                && helper.m_SyncroRunningDelegate.Equals(value))) {
                                        m_aEventSinkHelpers.RemoveAt(index);
                                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                        // More than one helper on entry means at least one remains
                                        // after this removal, so the connection point stays
                                        // connected for it.
                                        if ((count > 1)) {
                                            break;
                                        }
                                        // Only reached when this was the single helper on entry;
                                        // from here the provider holds no connection point until
                                        // the next add.
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                        m_ConnectionPoint = null;
                                        m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    index = (index + 1);
                                }
                            while ((index < count));
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// SyncroNotifyIndex shares the same connection point and helper list; its handler lives in
        /// the helper's SyncroNotifyIndex slot.
        /// </summary>
        public event __SyncroLocalData_SyncroNotifyIndexEventHandler SyncroNotifyIndex {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    // Init starts a new list, which loses nothing because the removal code nulls
                    // the list whenever it nulls the connection point.
                    if ((m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    __SyncroLocalData_SinkHelper helper = new __SyncroLocalData_SinkHelper();
                    int cookie = 0;
                    // Advise is made while holding the lock, so the helper's registration and its
                    // list entry appear together to other threads using these accessors.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_SyncroNotifyIndexDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((m_aEventSinkHelpers != null)) {
                        int count = m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < count)) {
                            do 
                                {
                                    __SyncroLocalData_SinkHelper helper = ((__SyncroLocalData_SinkHelper)(m_aEventSinkHelpers[index]));
                                    // Equality here is delegate equality, not reference identity,
                                    // so a new delegate for the same method and target removes the
                                    // earlier subscription.
                                    if (((helper.m_SyncroNotifyIndexDelegate != null) 
                                                && helper.m_SyncroNotifyIndexDelegate.Equals(value))) {
                                        m_aEventSinkHelpers.RemoveAt(index);
                                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                        // Example: a list of 1 on entry gives count 1, the test
                                        // fails, and teardown follows. A list of 4 gives count 4,
                                        // and only the matched helper is unadvised.
                                        if ((count > 1)) {
                                            break;
                                        }
                                        // Release and nulling happen under the lock, so a
                                        // concurrent add waits, then finds a null connection point
                                        // and reinitialises.
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                        m_ConnectionPoint = null;
                                        m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    index = (index + 1);
                                }
                            while ((index < count));
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// SyncroEnd repeats the scheme with the helper's SyncroEnd slot; like the others, it needs
        /// the constructor's container to be set before the first add.
        /// </summary>
        public event __SyncroLocalData_SyncroEndEventHandler SyncroEnd {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    __SyncroLocalData_SinkHelper helper = new __SyncroLocalData_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    // Setting only the SyncroEnd slot keeps this helper invisible to removals on
                    // the other five events.
                    helper.m_SyncroEndDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((m_aEventSinkHelpers != null)) {
                        // The list holds helpers for all events, so count covers every
                        // subscription, not just SyncroEnd ones, and the teardown test below
                        // counts them all.
                        int count = m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < count)) {
                            do 
                                {
                                    __SyncroLocalData_SinkHelper helper = ((__SyncroLocalData_SinkHelper)(m_aEventSinkHelpers[index]));
                                    // The first equal SyncroEnd delegate wins; duplicates added
                                    // earlier stay subscribed until removed one at a time.
                                    if (((helper.m_SyncroEndDelegate != null) 
                                                && helper.m_SyncroEndDelegate.Equals(value))) {
                                        m_aEventSinkHelpers.RemoveAt(index);
                                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                        if ((count > 1)) {
                                            break;
                                        }
                                        // Teardown for the last subscription of any event, leaving
                                        // the provider as it was right after construction.
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                        m_ConnectionPoint = null;
                                        m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    index = (index + 1);
                                }
                            while ((index < count));
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// SyncroError completes the six events with the same scheme, storing its handler in the
        /// helper's SyncroError slot.
        /// </summary>
        public event __SyncroLocalData_SyncroErrorEventHandler SyncroError {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    // The lazy lookup also serves SyncroError: if only SyncroError handlers are
                    // ever added, Init still runs just once until the last one is removed.
                    if ((m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    __SyncroLocalData_SinkHelper helper = new __SyncroLocalData_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_SyncroErrorDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((m_aEventSinkHelpers != null)) {
                        // As in every remove accessor, count spans helpers of all six events, so a
                        // SyncroError removal tears down only when no helper of any event remains.
                        int count = m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < count)) {
                            do 
                                {
                                    __SyncroLocalData_SinkHelper helper = ((__SyncroLocalData_SinkHelper)(m_aEventSinkHelpers[index]));
                                    if (((helper.m_SyncroErrorDelegate != null) 
                                                && helper.m_SyncroErrorDelegate.Equals(value))) {
                                        m_aEventSinkHelpers.RemoveAt(index);
                                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                        // A count above 1 on entry means another helper, for this
                                        // or any other event, still needs the connection point.
                                        if ((count > 1)) {
                                            break;
                                        }
                                        // With the connection point released and both fields null,
                                        // the next add to any event rebuilds the state from the
                                        // container kept since construction.
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                        m_ConnectionPoint = null;
                                        m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    index = (index + 1);
                                }
                            while ((index < count));
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Takes the runtime wrapper of the COM object that raises the events. The cast asks it for
        /// IConnectionPointContainer and throws InvalidCastException if it lacks that interface. No
        /// connection point is fetched until the first add.
        /// </summary>
        public __SyncroLocalData_EventProvider(object RCWObj) {
            m_ConnectionPointContainer = ((IConnectionPointContainer)(RCWObj));
        }
        
        /// <summary>
        /// Runs Finalize through reflection: the method is looked up on object but invoked on this
        /// instance, so the call dispatches to the most derived Finalize. Finalisation is then
        /// suppressed so the garbage collector does not call it a second time.
        /// </summary>
        public void Dispose() {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }


    /// <summary>
    ///AnagraficaSconti Interface
    ///</summary>
    [System.Runtime.InteropServices.Guid("DDA8604A-5A66-4861-B3D2-13164308E52F")]
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [TypeLibType((System.Int16)2)]
    public class AnagraficaScontiClass : _AnagraficaSconti, AnagraficaSconti {
        
        /// <summary>
        ///Add
        ///</summary>
        [System.Runtime.InteropServices.DispId(1610809347)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AddNew([System.Runtime.InteropServices.In] [Out()]ref kTipoSconto TipoSconto, [In()] [Out()]ref double valore, [In()] [Out()]ref int Posizione, [In()] [Out(), MarshalAs(UnmanagedType.BStr)]ref string Descrizione);
        
        /// <summary>
        ///Modify
        ///</summary>
        [System.Runtime.InteropServices.DispId(1610809348)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Modify([System.Runtime.InteropServices.In] [Out()]ref int ID, [In()] [Out()]ref kTipoSconto TipoSconto, [In()] [Out()]ref double valore, [In()] [Out()]ref int Posizione, [In()] [Out(), MarshalAs(UnmanagedType.BStr)]ref string Descrizione);
        
        /// <summary>
        ///Delete
        ///</summary>
        [System.Runtime.InteropServices.DispId(1610809349)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Delete([System.Runtime.InteropServices.In] [Out()]ref int ID);
    }


    /// <summary>
    ///BancaCliente Interface
    ///</summary>
    [System.Runtime.InteropServices.Guid("F131DB68-5A22-43F4-B37F-DBD4F4E1828F")]
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [TypeLibType((System.Int16)2)]
    public class BancaClienteClass : _BancaCliente, BancaCliente {
        
        /// <summary>
        ///Init
        ///</summary>
        [System.Runtime.InteropServices.DispId(1610809353)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Init([System.Runtime.InteropServices.In] [Out()]ref int ID, [In()] [Out()]ref int idCli);
        
        /// <summary>
        ///nuovaBanca
        ///</summary>
        [System.Runtime.InteropServices.DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void nuovaBanca();
        
        /// <summary>
        ///eliminaBanca
        ///</summary>
        [System.Runtime.InteropServices.DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void eliminaBanca();
        
        /// <summary>
        ///ID Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027080)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int get_ID();
        
        /// <summary>
        ///ID Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027080)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_ID([System.Runtime.InteropServices.In] [Out()]ref int p0);
        
        /// <summary>
        ///nome Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027079)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_nome();
        
        /// <summary>
        ///nome Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027079)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_nome([System.Runtime.InteropServices.In] [Out(), MarshalAs(UnmanagedType.BStr)]ref string p0);
        
        /// <summary>
        ///filiale Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027078)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_filiale();
        
        /// <summary>
        ///filiale Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027078)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_filiale([System.Runtime.InteropServices.In] [Out(), MarshalAs(UnmanagedType.BStr)]ref string p0);
        
        /// <summary>
        ///idClienteBanca Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027077)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int get_idClienteBanca();
        
        /// <summary>
        ///idClienteBanca Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027077)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_idClienteBanca([System.Runtime.InteropServices.In] [Out()]ref int p0);
        
        /// <summary>
        ///ABI Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027076)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ABI();
        
        /// <summary>
        ///ABI Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027076)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_ABI([System.Runtime.InteropServices.In] [Out(), MarshalAs(UnmanagedType.BStr)]ref string p0);
        
        /// <summary>
        ///CAB Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027075)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_CAB();
        
        /// <summary>
        ///CAB Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027075)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_CAB([System.Runtime.InteropServices.In] [Out(), MarshalAs(UnmanagedType.BStr)]ref string p0);
        
        /// <summary>
        ///CIN Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027074)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_CIN();
        
        /// <summary>
        ///CIN Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027074)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_CIN([System.Runtime.InteropServices.In] [Out(), MarshalAs(UnmanagedType.BStr)]ref string p0);
        
        /// <summary>
        ///SIA Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027073)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SIA();
        
        /// <summary>
        ///SIA Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027073)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_SIA([System.Runtime.InteropServices.In] [Out(), MarshalAs(UnmanagedType.BStr)]ref string p0);
        
        /// <summary>
        ///contoCorrente Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027072)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_contoCorrente();
        
        /// <summary>
        ///contoCorrente Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027072)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_contoCorrente([System.Runtime.InteropServices.In] [Out(), MarshalAs(UnmanagedType.BStr)]ref string p0);
    }


    /// <summary>
    ///BuonoPasto Interface
    ///</summary>
    [System.Runtime.InteropServices.Guid("8DA339D0-119C-4A6E-B1C1-70D10CEE082E")]
    [System.Runtime.InteropServices.ComConversionLoss()]
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [TypeLibType((System.Int16)2)]
    public class BuonoPastoClass : _BuonoPasto, BuonoPasto {
        
        /// <summary>
        ///Load
        ///</summary>
        [System.Runtime.InteropServices.DispId(1610809353)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void load([System.Runtime.InteropServices.In] [Out()]ref int ID);
        
        /// <summary>
        ///colorePulsante Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027080)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_colorePulsante([System.Runtime.InteropServices.In] [Out()]ref int p0);
        
        /// <summary>
        ///colorePulsante Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027080)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int get_colorePulsante();
        
        /// <summary>
        ///ordinePulsante Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027079)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_ordinePulsante([System.Runtime.InteropServices.In] [Out()]ref int p0);
        
        /// <summary>
        ///ordinePulsante Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027079)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int get_ordinePulsante();
        
        /// <summary>
        ///IsBuonoElettronico Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027078)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_IsBuonoElettronico([System.Runtime.InteropServices.In] [Out()]ref bool p0);
        
        /// <summary>
        ///IsBuonoElettronico Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027078)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool get_IsBuonoElettronico();
        
        /// <summary>
        ///ID Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027077)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_ID([System.Runtime.InteropServices.In] [Out()]ref int p0);
        
        /// <summary>
        ///ID Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027077)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int get_ID();
        
        /// <summary>
        ///Descrizione Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027075)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_Descrizione([System.Runtime.InteropServices.In] [Out(), MarshalAs(UnmanagedType.BStr)]ref string p0);
        
        /// <summary>
        ///Descrizione Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027075)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Descrizione();
        
        /// <summary>
        ///Importo Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027074)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double get_Importo();
        
        /// <summary>
        ///Importo Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027074)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_Importo([System.Runtime.InteropServices.In] [Out()]ref double p0);
        
        /// <summary>
        ///Sconto Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027073)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double get_Sconto();
        
        /// <summary>
        ///Sconto Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027073)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_Sconto([System.Runtime.InteropServices.In] [Out()]ref double p0);
        
        /// <summary>
        ///aliquotaIva Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027072)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double get_aliquotaIva();
        
        /// <summary>
        ///aliquotaIva Property
        ///</summary>
        [System.Runtime.InteropServices.DispId(1745027072)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_aliquotaIva([System.Runtime.InteropServices.In] [Out()]ref double p0);
        
        /// <summary>
        ///eliminaBuonoPasto
        ///</summary>
        [System.Runtime.InteropServices.DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool eliminaBuonoPasto();
        
        /// <summary>
        ///creaBuonoPasto
        ///</summary>
        [System.Runtime.InteropServices.DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int creaBuonoPasto();
    }
}
