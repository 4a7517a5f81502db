/*
 * Drives the COM event providers for the order, local-data sync and server-down events through an
 * EventSource that records sinks and raises events by interface GUID and name. The two longer
 * tests attach handlers that log what they receive and overwrite their by-ref arguments, and some
 * handlers are attached twice. They raise every event and compare the returned argument arrays and
 * the log. They then check the sink count after removals and that re-subscribing after all sinks
 * are gone looks the interface up again. Finally they check that Dispose detaches what is left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ComEventSource;
using easyPOS10;
using Xunit;
using static Tests.ComEvents;

namespace Tests
{
    /// <summary>
    /// Part 003's event providers on the stand-in COM event source, created as the runtime does.
    /// </summary>
    public class EasyPosEventTests
    {
        /// <summary>
        /// Implements both interfaces so one object can pass through a RigaComanda or a Pietanza
        /// parameter and be recognised by reference afterwards.
        /// </summary>
        sealed class Item : RigaComanda, Pietanza
        {
        }

        /// <summary>
        /// Counts how many times the source was asked for the sink interface's GUID, which is how
        /// many times a connection was looked up.
        /// </summary>
        static int Finds(EventSource src, Type sink) => src.Requested.Count(g => g == sink.GUID);

        [Fact]
        public void OrderEvents()
        {
            var src = new EventSource();
            var ev = src.Provider<__Comanda_Event>();
            Guid iid = typeof(__Comanda).GUID;
            var log = new List<string>();
            Item row = new Item(), dish = new Item();
            // Each handler logs the arguments it received, then overwrites them; Raise hands back
            // the values left in the by-ref slots.
            __Comanda_AggiuntaQtaRigaPrecedenteEventHandler a = (ref RigaComanda r, ref double q, ref bool f) => { log.Add("A" + (r == row) + q + f); r = dish; q = 3; f = true; };
            __Comanda_InserimentoNuovaRigaEventHandler b = (ref double q, ref Pietanza d, ref bool f) => { log.Add("B" + q + (d == dish) + f); q = 5; d = row; f = false; };
            __Comanda_NuovoNumeroComandaLocaleEventHandler c = (ref int n) => { log.Add("C" + n); n++; };
            __Comanda_SetIdUtenteRichiestaStampaEventHandler d = (ref int u) => { log.Add("D" + u); u = -u; };
            __Comanda_ForzaRefreshComandaEventHandler e = () => log.Add("E");
            __Comanda_GetPietanzaScontoFromUIEventHandler g = (ref Pietanza p) => { log.Add("G" + (p == null)); p = dish; };
            ev.AggiuntaQtaRigaPrecedente += a;
            ev.InserimentoNuovaRiga += b;
            ev.NuovoNumeroComandaLocale += c;
            // c is subscribed twice, so both copies run in turn, 7 → 8 → 9. Raise returns 9 and
            // the log gets C7 then C8.
            ev.NuovoNumeroComandaLocale += c;
            ev.SetIdUtenteRichiestaStampa += d;
            ev.ForzaRefreshComanda += e;
            ev.GetPietanzaScontoFromUI += g;

            Assert.Equal(new object[] { dish, 3.0, true }, src.Raise(iid, "AggiuntaQtaRigaPrecedente", row, 2.0, false));
            Assert.Equal(new object[] { 5.0, row, false }, src.Raise(iid, "InserimentoNuovaRiga", 4.0, dish, true));
            Assert.Equal(new object[] { 9 }, src.Raise(iid, "NuovoNumeroComandaLocale", 7));
            Assert.Equal(new object[] { -6 }, src.Raise(iid, "SetIdUtenteRichiestaStampa", 6));
            src.Raise(iid, "ForzaRefreshComanda");
            // The null is wrapped in an array so it is passed as one null argument rather than as
            // a null params array.
            Assert.Equal(new object[] { dish }, src.Raise(iid, "GetPietanzaScontoFromUI", new object[] { null }));
            Assert.Equal(new[] { "ATrue2False", "B4TrueTrue", "C7", "C8", "D6", "E", "GTrue" }, log);

            ev.NuovoNumeroComandaLocale -= c;
            // There is one sink per live subscription: seven were added and one removed, leaving
            // six. The remaining copy of c turns 7 into 8.
            Assert.Equal(6, src.SinkCount(iid));
            Assert.Equal(new object[] { 8 }, src.Raise(iid, "NuovoNumeroComandaLocale", 7));
            ev.AggiuntaQtaRigaPrecedente -= a;
            ev.InserimentoNuovaRiga -= b;
            ev.NuovoNumeroComandaLocale -= c;
            ev.SetIdUtenteRichiestaStampa -= d;
            ev.ForzaRefreshComanda -= e;
            ev.GetPietanzaScontoFromUI -= g;
            Assert.Equal(0, src.SinkCount(iid));
            ev.ForzaRefreshComanda += e;
            ev.ForzaRefreshComanda += e;
            // There are two lookups in all: one at the first subscription and one here after the
            // count fell to 0. The second += of e adds no lookup.
            Assert.Equal(2, Finds(src, typeof(__Comanda)));
            ((IDisposable)ev).Dispose();
            // Dispose detaches both remaining sinks.
            Assert.Equal(0, src.SinkCount(iid));
        }

        [Fact]
        public void LocalDataSyncEvents()
        {
            var src = new EventSource();
            var ev = src.Provider<__SyncroLocalData_Event>();
            Guid iid = typeof(__SyncroLocalData).GUID;
            var log = new List<string>();
            Array list = new[] { 1, 2 };
            __SyncroLocalData_ListOfTasksEventHandler a = (ref Array t) => { log.Add("A" + t.Length); t = list; };
            __SyncroLocalData_SyncroStartEventHandler b = () => log.Add("B");
            __SyncroLocalData_SyncroRunningEventHandler c = (ref string m, ref short v, ref bool f) => { log.Add("C" + m + v + f); m += "!"; v++; f = !f; };
            __SyncroLocalData_SyncroNotifyIndexEventHandler d = (ref string n, ref KSincroLocalData k, ref short v, ref bool f) => { log.Add("D" + n + (int)k + v + f); k = (KSincroLocalData)5; v = 0; f = true; };
            __SyncroLocalData_SyncroEndEventHandler e = () => log.Add("E");
            __SyncroLocalData_SyncroErrorEventHandler g = (ref string m) => { log.Add("G" + m); m = "seen"; };
            ev.ListOfTasks += a;
            ev.SyncroStart += b;
            ev.SyncroRunning += c;
            ev.SyncroRunning += c;
            ev.SyncroNotifyIndex += d;
            ev.SyncroEnd += e;
            ev.SyncroError += g;

            // The string array is wrapped, or it would be taken as the params array itself. The
            // handler sees length 1 and gets back the very same list instance.
            Assert.Same(list, src.Raise(iid, "ListOfTasks", new object[] { new[] { "x" } })[0]);
            src.Raise(iid, "SyncroStart");
            // Two copies of c run, giving run → run! → run!!, 1 → 2 → 3 and false → true → false.
            Assert.Equal(new object[] { "run!!", (short)3, false }, src.Raise(iid, "SyncroRunning", "run", (short)1, false));
            // The enum is logged as its number, 2, which gives Dix24False.
            Assert.Equal(new object[] { "ix", (KSincroLocalData)5, (short)0, true }, src.Raise(iid, "SyncroNotifyIndex", "ix", (KSincroLocalData)2, (short)4, false));
            src.Raise(iid, "SyncroEnd");
            Assert.Equal(new object[] { "seen" }, src.Raise(iid, "SyncroError", "boom"));
            Assert.Equal(new[] { "A1", "B", "Crun1False", "Crun!2True", "Dix24False", "E", "Gboom" }, log);

            ev.SyncroRunning -= c;
            // Six sinks remain after one of the seven subscriptions is removed.
            Assert.Equal(6, src.SinkCount(iid));
            Assert.Equal(new object[] { "run!", (short)2, true }, src.Raise(iid, "SyncroRunning", "run", (short)1, false));
            ev.ListOfTasks -= a;
            ev.SyncroStart -= b;
            ev.SyncroRunning -= c;
            ev.SyncroNotifyIndex -= d;
            ev.SyncroEnd -= e;
            ev.SyncroError -= g;
            Assert.Equal(0, src.SinkCount(iid));
            ev.SyncroEnd += e;
            ev.SyncroEnd += e;
            // Again there are two lookups: one at the first subscription and one at the
            // re-subscription after all sinks were removed.
            Assert.Equal(2, Finds(src, typeof(__SyncroLocalData)));
            ((IDisposable)ev).Dispose();
            Assert.Equal(0, src.SinkCount(iid));
        }

        [Fact]
        public void ServerDownEvent()
        {
            int calls = 0;
            __easyPOSAnagrafiche_ConnServerIsDownEventHandler h = () => calls++;
            AssertSingleEventLifecycle<__easyPOSAnagrafiche_Event>(typeof(__easyPOSAnagrafiche), "ConnServerIsDown", ev => ev.ConnServerIsDown += h, ev => ev.ConnServerIsDown -= h, () => calls);
        }

        [Fact]
        public void ClassesAndEventInterfacesAreJoined()
        {
            AssertClassesJoined(typeof(AnagraficaScontiClass), typeof(BancaClienteClass), typeof(BuonoPastoClass));
            AssertEventJoined<__Comanda_Event>(typeof(__Comanda), ev => ev.ForzaRefreshComanda += () => { });
            AssertEventJoined<__SyncroLocalData_Event>(typeof(__SyncroLocalData), ev => ev.SyncroEnd += () => { });
            AssertEventJoined<__easyPOSAnagrafiche_Event>(typeof(__easyPOSAnagrafiche), ev => ev.ConnServerIsDown += () => { });
        }
    }
}
