/*
 * Declares the events the driver COM object fires and the managed plumbing that lets .NET code
 * subscribe to them. The dispinterface lists the outgoing calls by DispId, and the delegates
 * repeat their signatures. __OPOSFreeDriver_Event exposes those calls as .NET events, and its
 * ComEventInterface attribute sends every += and -= to __OPOSFreeDriver_EventProvider, which
 * forwards them to its add_/remove_ methods. Under the instance's monitor, the provider's
 * finalizer unadvises each sink cookie and releases the connection point.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading;

namespace PrinterDriverV10
{
    /// <summary>
    /// Outgoing (source) interface of the driver. Its Guid is the IID the event provider asks the
    /// connection point container for.
    /// </summary>
    [ComImport]
    [Guid("48DCE390-32FF-4D96-9973-899C0671F428")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface __OPOSFreeDriver
    {
        /// <summary>
        /// This is the only source method with an argument. The argument is passed by reference, so
        /// a value a handler assigns is passed back to whoever raised the event.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ErroreStampante([In, Out] ref ErroreStampante a);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void stampaCompletata();
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void coperchioAlzato();
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void cartaEsaurita();
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void cartaInEsaurimento();
    }

    /// <summary>
    /// Each delegate mirrors one source method exactly, including the ref on ErroreStampante.
    /// ComVisible(false) keeps the delegates out of what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void __OPOSFreeDriver_ErroreStampanteEventHandler(ref ErroreStampante a);

    [ComVisible(false)]
    public delegate void __OPOSFreeDriver_stampaCompletataEventHandler();

    [ComVisible(false)]
    public delegate void __OPOSFreeDriver_coperchioAlzatoEventHandler();

    [ComVisible(false)]
    public delegate void __OPOSFreeDriver_cartaEsauritaEventHandler();

    [ComVisible(false)]
    public delegate void __OPOSFreeDriver_cartaInEsaurimentoEventHandler();

    /// <summary>
    /// Managed view of __OPOSFreeDriver. Subscribing goes through __OPOSFreeDriver_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(__OPOSFreeDriver), typeof(__OPOSFreeDriver_EventProvider))]
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __OPOSFreeDriver_Event
    {
        event __OPOSFreeDriver_ErroreStampanteEventHandler ErroreStampante;
        event __OPOSFreeDriver_stampaCompletataEventHandler stampaCompletata;
        event __OPOSFreeDriver_coperchioAlzatoEventHandler coperchioAlzato;
        event __OPOSFreeDriver_cartaEsauritaEventHandler cartaEsaurita;
        event __OPOSFreeDriver_cartaInEsaurimentoEventHandler cartaInEsaurimento;
    }

    internal sealed partial class __OPOSFreeDriver_EventProvider
    {
        /// <summary>
        /// These explicit implementations only forward to the provider's add_ and remove_ methods,
        /// so += through the event interface and a direct add_ call do the same thing.
        /// </summary>
        event __OPOSFreeDriver_ErroreStampanteEventHandler __OPOSFreeDriver_Event.ErroreStampante { add { add_ErroreStampante(value); } remove { remove_ErroreStampante(value); } }
        event __OPOSFreeDriver_stampaCompletataEventHandler __OPOSFreeDriver_Event.stampaCompletata { add { add_stampaCompletata(value); } remove { remove_stampaCompletata(value); } }
        event __OPOSFreeDriver_coperchioAlzatoEventHandler __OPOSFreeDriver_Event.coperchioAlzato { add { add_coperchioAlzato(value); } remove { remove_coperchioAlzato(value); } }
        event __OPOSFreeDriver_cartaEsauritaEventHandler __OPOSFreeDriver_Event.cartaEsaurita { add { add_cartaEsaurita(value); } remove { remove_cartaEsaurita(value); } }
        event __OPOSFreeDriver_cartaInEsaurimentoEventHandler __OPOSFreeDriver_Event.cartaInEsaurimento { add { add_cartaInEsaurimento(value); } remove { remove_cartaInEsaurimento(value); } }

        /// <summary>
        /// The finalizer, which Dispose runs too: unadvises every sink still held, releases the
        /// connection point, swallows failures.
        /// </summary>
        ~__OPOSFreeDriver_EventProvider()
        {
            // Monitor.Enter sets this flag only once the monitor is held, so the finally block
            // never calls Exit on a lock it does not own.
            bool _Lock = false;
            try
            {
                Monitor.Enter(this, ref _Lock);
                // Null means nothing was connected or cleanup already ran, so a second run does
                // nothing.
                if (m_ConnectionPoint != null)
                {
                    foreach (__OPOSFreeDriver_SinkHelper helper in m_aEventSinkHelpers)
                    {
                        // Each helper keeps the cookie its Advise returned. Unadvising every one
                        // stops the COM object calling into managed sinks after the provider is
                        // gone.
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    // Drops the runtime callable wrapper's reference to the connection point now,
                    // instead of when the wrapper is finalized.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    // The fields are cleared only on this path. If an Unadvise or the release
                    // throws, the empty catch swallows it, because an exception escaping a
                    // finalizer ends the process, and the fields keep their values.
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (_Lock)
                {
                    Monitor.Exit(this);
                }
            }
        }
    }
}
