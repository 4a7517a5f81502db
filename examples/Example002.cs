/*
 * Subscribes one handler to each driver event, raises all five through EventSource, then
 * unsubscribes and prints how many sinks remain before disposing the subscription object. Raise
 * and SinkCount are addressed by the source interface's Guid. The handlers go through
 * __OPOSFreeDriver_Event, whose ComEventInterface attribute sends them to
 * __OPOSFreeDriver_EventProvider.
 */
using System;
using ComEventSource;
using PrinterDriverV10;

namespace Examples
{
    /// <summary>
    /// Part 002 as a .NET caller uses the driver's events, raised by the stand-in COM event source.
    /// </summary>
    public static class Example002
    {
        public static void Run(string[] args)
        {
            var src = new EventSource();
            var ev = src.Provider<__OPOSFreeDriver_Event>();
            Guid iid = typeof(__OPOSFreeDriver).GUID;
            // The handlers are kept in locals so the same delegate instances can be removed later;
            // -= with a newly written lambda would match nothing. This handler prints the incoming
            // value and assigns err_NessunErrore to its ref parameter.
            __OPOSFreeDriver_ErroreStampanteEventHandler a = (ref ErroreStampante e) => { Console.WriteLine("ErroreStampante: " + e); e = ErroreStampante.err_NessunErrore; };
            __OPOSFreeDriver_stampaCompletataEventHandler b = () => Console.WriteLine("stampaCompletata");
            __OPOSFreeDriver_coperchioAlzatoEventHandler c = () => Console.WriteLine("coperchioAlzato");
            __OPOSFreeDriver_cartaEsauritaEventHandler d = () => Console.WriteLine("cartaEsaurita");
            __OPOSFreeDriver_cartaInEsaurimentoEventHandler f = () => Console.WriteLine("cartaInEsaurimento");
            ev.ErroreStampante += a;
            ev.stampaCompletata += b;
            ev.coperchioAlzato += c;
            ev.cartaEsaurita += d;
            ev.cartaInEsaurimento += f;
            // The event is raised with err_CartaQuasiTerminata. Element 0 of Raise's result is
            // read after the handler ran, showing the value the handler put into the ref argument.
            Console.WriteLine("back through ref: " + src.Raise(iid, "ErroreStampante", ErroreStampante.err_CartaQuasiTerminata)[0]);
            foreach (string name in new[] { "stampaCompletata", "coperchioAlzato", "cartaEsaurita", "cartaInEsaurimento" })
                src.Raise(iid, name);
            ev.ErroreStampante -= a;
            ev.stampaCompletata -= b;
            ev.coperchioAlzato -= c;
            ev.cartaEsaurita -= d;
            ev.cartaInEsaurimento -= f;
            // The event interface declares no Dispose, so the next line reaches it through an
            // IDisposable cast.
            Console.WriteLine("sinks after remove: " + src.SinkCount(iid));
            ((IDisposable)ev).Dispose();
        }
    }
}
