/*
 * Bridges COM connection-point events from a printer driver object to .NET delegates, and declares
 * the COM-imported classes, a struct and an enum from the driver's type library. The event
 * provider waits until the first subscription to find the connection point. For each subscribed
 * delegate it creates one sink helper, advises it and stores the returned cookie. Unsubscribing
 * unadvises the matching helper, and the connection point is released when the last helper goes.
 * Every subscription change locks the provider instance, and the imported classes' methods have no
 * body because the runtime routes them to the COM object.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using Scripting;

namespace PrinterDriverV10
{
    /// <summary>
    /// Event sink handed to the COM source through Advise; the source calls these interface methods
    /// and each one forwards to its delegate if set. ClassInterfaceType.None means COM sees only
    /// the implemented event interface, and FHidden keeps the type out of type-library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __OPOSFreeDriver_SinkHelper : __OPOSFreeDriver
    {
        /// <summary>
        /// Cookie returned by Advise for this helper; the provider passes it back to Unadvise when
        /// the matching handler is removed.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// Only one of these five delegate fields is set per helper, by whichever add_ method
        /// created it, so one helper serves exactly one subscription.
        /// </summary>
        public __OPOSFreeDriver_ErroreStampanteEventHandler m_ErroreStampanteDelegate;
        public __OPOSFreeDriver_stampaCompletataEventHandler m_stampaCompletataDelegate;
        public __OPOSFreeDriver_coperchioAlzatoEventHandler m_coperchioAlzatoDelegate;
        public __OPOSFreeDriver_cartaEsauritaEventHandler m_cartaEsauritaDelegate;
        public __OPOSFreeDriver_cartaInEsaurimentoEventHandler m_cartaInEsaurimentoDelegate;

        /// <summary>
        /// The error code arrives by ref, so a handler that assigns to it changes the value the COM
        /// caller sees after the call returns.
        /// </summary>
        public void ErroreStampante(ref ErroreStampante a)
        {
            // Each helper is advised for the whole event interface, so it also receives the four
            // events it was not created for; this null check drops those calls.
            if (m_ErroreStampanteDelegate != null)
                m_ErroreStampanteDelegate(ref a);
        }

        /// <summary>
        /// Same forwarding rule as ErroreStampante, with no arguments; a helper created by another
        /// add_ method ignores the call.
        /// </summary>
        public void stampaCompletata()
        {
            if (m_stampaCompletataDelegate != null)
                m_stampaCompletataDelegate();
        }

        /// <summary>
        /// Forwards only when this helper was created by add_coperchioAlzato; otherwise the
        /// delegate is null and the call is dropped.
        /// </summary>
        public void coperchioAlzato()
        {
            if (m_coperchioAlzatoDelegate != null)
                m_coperchioAlzatoDelegate();
        }

        /// <summary>
        /// Forwards only when this helper was created by add_cartaEsaurita.
        /// </summary>
        public void cartaEsaurita()
        {
            if (m_cartaEsauritaDelegate != null)
                m_cartaEsauritaDelegate();
        }

        /// <summary>
        /// Forwards only when this helper was created by add_cartaInEsaurimento.
        /// </summary>
        public void cartaInEsaurimento()
        {
            if (m_cartaInEsaurimentoDelegate != null)
                m_cartaInEsaurimentoDelegate();
        }

        /// <summary>
        /// Internal, so only this assembly creates sinks; every field starts cleared until the
        /// provider fills in the cookie and one delegate after Advise.
        /// </summary>
        internal __OPOSFreeDriver_SinkHelper()
        {
            m_dwCookie = 0;
            m_ErroreStampanteDelegate = null;
            m_stampaCompletataDelegate = null;
            m_coperchioAlzatoDelegate = null;
            m_cartaEsauritaDelegate = null;
            m_cartaInEsaurimentoDelegate = null;
        }
    }

    internal sealed partial class __OPOSFreeDriver_EventProvider : __OPOSFreeDriver_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and read only by Init to look up the connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One helper per live subscription; null before the first add and again after the last
        /// remove tears everything down.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not yet initialised or torn down; every add_ method checks it to decide
        /// whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Must run under the provider lock; add_ methods call it on first use and again after a
        /// full teardown.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
            // Interface identifier of the event source, built from 16 raw bytes in Guid byte
            // order.
            Guid tmp2 = new Guid(new byte[] { 0x90, 0xe3, 0xdc, 0x48, 0xff, 0x32, 0x96, 0x4d, 0x99, 0x73, 0x89, 0x9c, 0x6, 0x71, 0xf4, 0x28 });
            // If the container cannot supply this connection point, the exception leaves
            // m_ConnectionPoint null, so the next add tries Init again.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp2, out tmp);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tmp;
            // A fresh list here means a subscription after a full teardown starts from an empty
            // set of helpers.
            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_ErroreStampante(__OPOSFreeDriver_ErroreStampanteEventHandler a)
        {
            bool _Lock = false;
            try
            {
                // The ref-flag overload sets _Lock only once the monitor is held, so the finally
                // block exits only a monitor this call actually entered.
                Monitor.Enter(this, ref _Lock);
                if (m_ConnectionPoint == null)
                {
                    // Connection lookup is deferred to the first subscription, so creating a
                    // provider costs no COM calls.
                    Init();
                }
                __OPOSFreeDriver_SinkHelper helper = new __OPOSFreeDriver_SinkHelper();
                int num;
                // The COM source now holds the helper and may call it; if Advise throws, the
                // helper is never added to the list and nothing needs undoing.
                m_ConnectionPoint.Advise(helper, out num);
                helper.m_dwCookie = num;
                // The delegate is set after Advise, so an event raised in that short window finds
                // a null field and is dropped.
                helper.m_ErroreStampanteDelegate = a;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (_Lock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes only the first helper whose ErroreStampante delegate equals a, so a handler
        /// added twice needs two removes; no match, or no list, leaves everything unchanged.
        /// </summary>
        public void remove_ErroreStampante(__OPOSFreeDriver_ErroreStampanteEventHandler a)
        {
            bool _Lock = false;
            try
            {
                Monitor.Enter(this, ref _Lock);
                if (m_aEventSinkHelpers != null)
                {
                    // Count is read before RemoveAt, so the test count <= 1 below means the helper
                    // just removed was the last one.
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            __OPOSFreeDriver_SinkHelper helper = (__OPOSFreeDriver_SinkHelper) m_aEventSinkHelpers[index];
                            // Delegate equality compares target and method, so an equivalent new
                            // delegate for the same method on the same object still matches.
                            if ((helper.m_ErroreStampanteDelegate != null) && helper.m_ErroreStampanteDelegate.Equals(a))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                // The removed helper's cookie tells the source which registration
                                // to drop; other subscriptions stay advised.
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: with two helpers, the first remove sees count 2 and
                                // keeps the connection; the second sees count 1, releases the COM
                                // object and nulls both fields, so the next add runs Init again.
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            // Advances to the next helper; reaching count with no match ends the
                            // loop with nothing removed.
                            index++;
                            if (index >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                if (_Lock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same subscribe pattern as add_ErroreStampante: lazy Init, a new helper, Advise, store
        /// the cookie, then set this event's delegate.
        /// </summary>
        public void add_stampaCompletata(__OPOSFreeDriver_stampaCompletataEventHandler a)
        {
            bool _Lock = false;
            try
            {
                Monitor.Enter(this, ref _Lock);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __OPOSFreeDriver_SinkHelper helper = new __OPOSFreeDriver_SinkHelper();
                int num;
                m_ConnectionPoint.Advise(helper, out num);
                helper.m_dwCookie = num;
                helper.m_stampaCompletataDelegate = a;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (_Lock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same search and teardown as remove_ErroreStampante, matching on the stampaCompletata
        /// delegate only.
        /// </summary>
        public void remove_stampaCompletata(__OPOSFreeDriver_stampaCompletataEventHandler a)
        {
            bool _Lock = false;
            try
            {
                Monitor.Enter(this, ref _Lock);
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            __OPOSFreeDriver_SinkHelper helper = (__OPOSFreeDriver_SinkHelper) m_aEventSinkHelpers[index];
                            // A helper created for another event has a null field here and is
                            // skipped even if a equals its delegate.
                            if ((helper.m_stampaCompletataDelegate != null) && helper.m_stampaCompletataDelegate.Equals(a))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                            if (index >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                if (_Lock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same subscribe pattern, filling the coperchioAlzato delegate of the new helper.
        /// </summary>
        public void add_coperchioAlzato(__OPOSFreeDriver_coperchioAlzatoEventHandler a)
        {
            bool _Lock = false;
            try
            {
                Monitor.Enter(this, ref _Lock);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __OPOSFreeDriver_SinkHelper helper = new __OPOSFreeDriver_SinkHelper();
                int num;
                m_ConnectionPoint.Advise(helper, out num);
                helper.m_dwCookie = num;
                helper.m_coperchioAlzatoDelegate = a;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (_Lock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same search and teardown as remove_ErroreStampante, matching on the coperchioAlzato
        /// delegate only.
        /// </summary>
        public void remove_coperchioAlzato(__OPOSFreeDriver_coperchioAlzatoEventHandler a)
        {
            bool _Lock = false;
            try
            {
                Monitor.Enter(this, ref _Lock);
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            __OPOSFreeDriver_SinkHelper helper = (__OPOSFreeDriver_SinkHelper) m_aEventSinkHelpers[index];
                            if ((helper.m_coperchioAlzatoDelegate != null) && helper.m_coperchioAlzatoDelegate.Equals(a))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                            if (index >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                if (_Lock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same subscribe pattern, filling the cartaEsaurita delegate of the new helper.
        /// </summary>
        public void add_cartaEsaurita(__OPOSFreeDriver_cartaEsauritaEventHandler a)
        {
            bool _Lock = false;
            try
            {
                Monitor.Enter(this, ref _Lock);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __OPOSFreeDriver_SinkHelper helper = new __OPOSFreeDriver_SinkHelper();
                int num;
                m_ConnectionPoint.Advise(helper, out num);
                helper.m_dwCookie = num;
                helper.m_cartaEsauritaDelegate = a;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (_Lock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same search and teardown as remove_ErroreStampante, matching on the cartaEsaurita
        /// delegate only.
        /// </summary>
        public void remove_cartaEsaurita(__OPOSFreeDriver_cartaEsauritaEventHandler a)
        {
            bool _Lock = false;
            try
            {
                Monitor.Enter(this, ref _Lock);
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            __OPOSFreeDriver_SinkHelper helper = (__OPOSFreeDriver_SinkHelper) m_aEventSinkHelpers[index];
                            if ((helper.m_cartaEsauritaDelegate != null) && helper.m_cartaEsauritaDelegate.Equals(a))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                            if (index >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                if (_Lock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same subscribe pattern, filling the cartaInEsaurimento delegate of the new helper.
        /// </summary>
        public void add_cartaInEsaurimento(__OPOSFreeDriver_cartaInEsaurimentoEventHandler a)
        {
            bool _Lock = false;
            try
            {
                Monitor.Enter(this, ref _Lock);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __OPOSFreeDriver_SinkHelper helper = new __OPOSFreeDriver_SinkHelper();
                int num;
                m_ConnectionPoint.Advise(helper, out num);
                helper.m_dwCookie = num;
                helper.m_cartaInEsaurimentoDelegate = a;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                if (_Lock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same search and teardown as remove_ErroreStampante, matching on the cartaInEsaurimento
        /// delegate only.
        /// </summary>
        public void remove_cartaInEsaurimento(__OPOSFreeDriver_cartaInEsaurimentoEventHandler a)
        {
            bool _Lock = false;
            try
            {
                Monitor.Enter(this, ref _Lock);
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            __OPOSFreeDriver_SinkHelper helper = (__OPOSFreeDriver_SinkHelper) m_aEventSinkHelpers[index];
                            if ((helper.m_cartaInEsaurimentoDelegate != null) && helper.m_cartaInEsaurimentoDelegate.Equals(a))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                            if (index >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                if (_Lock)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException at once if the object is not a connection-point
        /// container; no connection lookup happens until the first add.
        /// </summary>
        public __OPOSFreeDriver_EventProvider(object container)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) container;
        }

        public void Dispose()
        {
            // C# calls no Finalize by name; Invoke dispatches virtually to this type's finalizer.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Called after the explicit finalizer run so the garbage collector does not finalize
            // the provider a second time.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Runtime-callable wrapper for a creatable COM class; ComImport with this Guid makes new
    /// create the COM object, and FAppObject with FPreDeclId marks it as an application object with
    /// a predeclared instance.
    /// </summary>
    [ComImport]
    [Guid("E6900B7F-851D-45EB-8EF3-2D7F1DC24977")]
    [TypeLibType(TypeLibTypeFlags.FAppObject | TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FPreDeclId)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ChkComponentsClass : _ChkComponents, ChkComponents
    {
        /// <summary>
        /// Extern with a runtime-supplied body: the call is made on the COM object, and the In/Out
        /// ref lets the callee write back a changed tipoECR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x60030000)]
        public virtual extern bool NeedSpecialPackage([In, Out] ref tipoECR loctipoEcr);
    }

    /// <summary>
    /// Creatable COM class for a display driver; ComConversionLoss records that part of its type
    /// information could not be expressed when imported.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    [ComConversionLoss]
    [Guid("7DD9C74D-3F13-4847-AABF-38CDF2114548")]
    public class DisplayDriverClass : _DisplayDriver, DisplayDriver
    {
        /// <summary>
        /// Results marshal as a VARIANT and come back as object; riga and testo are In/Out, so the
        /// callee may update both, with testo passed as a BSTR.
        /// </summary>
        [DispId(0x6003000C)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ShowRowDisplay([In, Out] ref short riga, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string testo);
        /// <summary>
        /// Both flags travel In/Out, so the COM side may rewrite Value or the driver type the
        /// caller passed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x6003000D)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object UseFiscalDriver([In, Out] ref bool Value, [In, Out] ref tipoECR FiscalDriverType);
        /// <summary>
        /// No arguments; the outcome comes back only through the VARIANT result.
        /// </summary>
        [DispId(0x6003000E)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object DisplayOpen();
        [DispId(0x6003000F)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object DisplayClose();
        [DispId(0x60030010)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ResetDisplay();
        /// <summary>
        /// Like the other display calls, its result is a VARIANT surfaced as object.
        /// </summary>
        [DispId(0x60030011)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object ForceEntertainmentMessage();
        /// <summary>
        /// Four In/Out arguments; speedMilliseconds is an int counted in milliseconds, as its name
        /// states, and the callee may change any of them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030012)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object SetRowEntertainmentDisplay([In, Out] ref short riga, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string testo, [In, Out] ref kk_EntertainmentDisplayType tipo, [In, Out] ref int speedMilliseconds);
        /// <summary>
        /// The Scripting Dictionary is passed by ref as an interface pointer, so the callee can
        /// fill it or replace it with another instance.
        /// </summary>
        [DispId(0x60030015)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void getDictOf_StandardDisplayType([In, Out, MarshalAs(UnmanagedType.Interface)] ref Dictionary dictOf_StandardDisplayType);
    }

    /// <summary>
    /// Sequential layout with 4-byte packing fixes the field order and alignment used when this
    /// struct is marshaled to COM.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("94ACE16F-6198-4F0A-9242-4C84DCC738BC")]
    public struct ECR
    {
        /// <summary>
        /// Marshaled as a BSTR pointer rather than inline characters.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string ModelloEcr;
        public tipoECR TipoReg;
    }

    /// <summary>
    /// Error codes passed through the sink's ErroreStampante event.
    /// </summary>
    [Guid("C6F037FE-2864-4DE7-BFB1-898620596058")]
    public enum ErroreStampante
    {
        /// <summary>
        /// Zero, the default of this enum, means the cover is open; only -1 means no error, so an
        /// unset variable does not read as success.
        /// </summary>
        err_CoperchioAperto = 0,
        err_CartaEsaurita = 1,
        err_CartaQuasiTerminata = 2,
        err_StampanteNonRisponde = 3,
        err_ImpossibileEseguireOperazione = 4,
        err_NessunErrore = -1
    }
}
