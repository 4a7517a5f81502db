/*
 * Drives one provider of the printer sink interface through the event source: subscribing, raising
 * each event in turn, unsubscribing one by one, subscribing again and disposing. A second test
 * checks that two classes and the event interface are tied to their COM attributes.
 */
using System;
using System.Collections.Generic;
using ComEventSource;
using PrinterDriverV10;
using Xunit;
using static Tests.ComEvents;

namespace Tests
{
    /// <summary>
    /// Part 002's event provider on the stand-in COM event source, created as the runtime does.
    /// </summary>
    public class PrinterDriverEventTests
    {
        [Fact]
        public void PrinterEvents()
        {
            var src = new EventSource();
            var ev = src.Provider<__OPOSFreeDriver_Event>();
            Guid iid = typeof(__OPOSFreeDriver).GUID;
            var log = new List<string>();
            // The first call logs the raised value and overwrites the ref argument, so the second
            // call logs the overwritten value, giving A1 then A-1. Raise returns that final value.
            __OPOSFreeDriver_ErroreStampanteEventHandler a = (ref ErroreStampante e) => { log.Add("A" + (int)e); e = ErroreStampante.err_NessunErrore; };
            __OPOSFreeDriver_stampaCompletataEventHandler b = () => log.Add("B");
            __OPOSFreeDriver_coperchioAlzatoEventHandler c = () => log.Add("C");
            __OPOSFreeDriver_cartaEsauritaEventHandler d = () => log.Add("D");
            __OPOSFreeDriver_cartaInEsaurimentoEventHandler f = () => log.Add("F");
            ev.ErroreStampante += a;
            // Adding a twice connects two sinks for one event, and each add gets its own cookie.
            // Cookies are numbered from 1 in add order: a, a, b, c, d, f get 1 to 6.
            ev.ErroreStampante += a;
            ev.stampaCompletata += b;
            ev.coperchioAlzato += c;
            ev.cartaEsaurita += d;
            ev.cartaInEsaurimento += f;

            Assert.Equal(new object[] { ErroreStampante.err_NessunErrore }, src.Raise(iid, "ErroreStampante", ErroreStampante.err_CartaEsaurita));
            foreach (string name in new[] { "stampaCompletata", "coperchioAlzato", "cartaEsaurita", "cartaInEsaurimento" })
                src.Raise(iid, name);
            Assert.Equal(new[] { "A1", "A-1", "B", "C", "D", "F" }, log);

            ev.ErroreStampante -= a;
            // Removing one copy of a drops the earliest cookie, 1. That leaves 2 for its second
            // copy and 3 to 6 for b, c, d and f.
            Assert.Equal(new[] { 2, 3, 4, 5, 6 }, src.GetConnectionPoint(iid).Cookies);
            ev.ErroreStampante -= a;
            ev.stampaCompletata -= b;
            ev.coperchioAlzato -= c;
            ev.cartaEsaurita -= d;
            ev.cartaInEsaurimento -= f;
            Assert.Equal(0, src.SinkCount(iid));
            ev.stampaCompletata += b;
            ev.cartaEsaurita += d;
            // The IID is requested once at the very first add. It is requested once more when b is
            // added after every sink was released, while adding d reuses that connection.
            Assert.Equal(new[] { iid, iid }, src.Requested);
            ((IDisposable)ev).Dispose();
            // Dispose leaves no sink connected, even though two handlers were added again.
            Assert.Equal(0, src.SinkCount(iid));
        }

        [Fact]
        public void ClassesAndEventInterfaceAreJoined()
        {
            AssertClassesJoined(typeof(ChkComponentsClass), typeof(DisplayDriverClass));
            AssertEventJoined<__OPOSFreeDriver_Event>(typeof(__OPOSFreeDriver), ev => ev.stampaCompletata += () => { });
        }
    }
}
