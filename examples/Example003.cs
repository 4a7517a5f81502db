/*
 * Creates the event providers for three event interfaces on one EventSource, subscribes a handler
 * to each event, raises each event by name and prints what comes back, then unsubscribes and
 * disposes. Raising goes through EventSource.Raise, which finds the connection point by the sink
 * interface's GUID and invokes the event method on each advised sink, so a handler's output
 * appears only where its subscription reached a sink. By-ref results come back in the returned
 * array, so the printed values show what each handler changed. Subscribing has to come before
 * raising, and removing before the final sink count.
 */
using System;
using System.Linq;
using ComEventSource;
using easyPOS10;

namespace Examples
{
    /// <summary>
    /// Part 003 as a .NET caller uses it: its event providers, created on the stand-in COM event
    /// source as the runtime does.
    /// </summary>
    public static class Example003
    {
        /// <summary>
        /// One type serves as both a RigaComanda and a Pietanza argument; ToString returns Name, so
        /// the handlers and the back line print row 1 or dish 2.
        /// </summary>
        sealed class Item : RigaComanda, Pietanza
        {
            public string Name;
            public override string ToString() => Name;
        }

        /// <summary>
        /// Prints the array Raise returns, into which reflection has written the by-ref values
        /// after the call; a string[] element is joined with spaces, so ListOfTasks prints done
        /// rather than the array's type name.
        /// </summary>
        static void Raise(EventSource src, Type sink, string name, params object[] args) =>
            Console.WriteLine("  back: " + string.Join(", ", src.Raise(sink.GUID, name, args).Select(o => o is string[] x ? string.Join(" ", x) : o)));

        public static void Run(string[] args)
        {
            var src = new EventSource();
            var order = src.Provider<__Comanda_Event>();
            var sync = src.Provider<__SyncroLocalData_Event>();
            var server = src.Provider<__easyPOSAnagrafiche_Event>();
            Item row = new Item { Name = "row 1" }, dish = new Item { Name = "dish 2" };
            // Each handler is kept in a variable so that the same delegate instance can be removed
            // later; what a handler writes to a ref parameter is what the back line shows, e.g. q
            // 2.0 becomes 3 and f false becomes True.
            __Comanda_AggiuntaQtaRigaPrecedenteEventHandler a = (ref RigaComanda r, ref double q, ref bool f) => { Console.WriteLine("AggiuntaQtaRigaPrecedente got " + r + ", " + q + ", " + f); q++; f = !f; };
            __Comanda_InserimentoNuovaRigaEventHandler b = (ref double q, ref Pietanza d, ref bool f) => { Console.WriteLine("InserimentoNuovaRiga got " + q + ", " + d + ", " + f); d = dish; };
            __Comanda_NuovoNumeroComandaLocaleEventHandler c = (ref int n) => { Console.WriteLine("NuovoNumeroComandaLocale got " + n); n = 100; };
            __Comanda_SetIdUtenteRichiestaStampaEventHandler d = (ref int u) => { Console.WriteLine("SetIdUtenteRichiestaStampa got " + u); u = 7; };
            __Comanda_ForzaRefreshComandaEventHandler e = () => Console.WriteLine("ForzaRefreshComanda got it");
            __Comanda_GetPietanzaScontoFromUIEventHandler g = (ref Pietanza p) => { Console.WriteLine("GetPietanzaScontoFromUI got " + p); p = dish; };
            __SyncroLocalData_ListOfTasksEventHandler h = (ref Array t) => { Console.WriteLine("ListOfTasks got " + string.Join(" ", (string[])t)); t = new[] { "done" }; };
            __SyncroLocalData_SyncroStartEventHandler i = () => Console.WriteLine("SyncroStart got it");
            __SyncroLocalData_SyncroRunningEventHandler j = (ref string m, ref short v, ref bool f) => { Console.WriteLine("SyncroRunning got " + m + ", " + v + ", " + f); v = 50; };
            __SyncroLocalData_SyncroNotifyIndexEventHandler k = (ref string n, ref KSincroLocalData kind, ref short v, ref bool f) => { Console.WriteLine("SyncroNotifyIndex got " + n + ", " + kind + ", " + v + ", " + f); f = true; };
            __SyncroLocalData_SyncroEndEventHandler l = () => Console.WriteLine("SyncroEnd got it");
            __SyncroLocalData_SyncroErrorEventHandler o = (ref string m) => { Console.WriteLine("SyncroError got " + m); m = "handled"; };
            __easyPOSAnagrafiche_ConnServerIsDownEventHandler s = () => Console.WriteLine("ConnServerIsDown got it");
            order.AggiuntaQtaRigaPrecedente += a; order.InserimentoNuovaRiga += b; order.NuovoNumeroComandaLocale += c;
            order.SetIdUtenteRichiestaStampa += d; order.ForzaRefreshComanda += e; order.GetPietanzaScontoFromUI += g;
            sync.ListOfTasks += h; sync.SyncroStart += i; sync.SyncroRunning += j; sync.SyncroNotifyIndex += k; sync.SyncroEnd += l; sync.SyncroError += o;
            server.ConnServerIsDown += s;

            // Arguments must already have the exact parameter types, because reflection's Invoke
            // does not narrow: 2.0 for a double, (short) for the short parameters, a cast for the
            // enum.
            Raise(src, typeof(__Comanda), "AggiuntaQtaRigaPrecedente", row, 2.0, false);
            // null goes in for the Pietanza; the handler sets it to dish, so the back line shows
            // 1, dish 2, True.
            Raise(src, typeof(__Comanda), "InserimentoNuovaRiga", 1.0, null, true);
            Raise(src, typeof(__Comanda), "NuovoNumeroComandaLocale", 99);
            Raise(src, typeof(__Comanda), "SetIdUtenteRichiestaStampa", 3);
            Raise(src, typeof(__Comanda), "ForzaRefreshComanda");
            Raise(src, typeof(__Comanda), "GetPietanzaScontoFromUI", row);
            // The string[] is wrapped in an object[] because on its own it would convert to the
            // params array itself and pass two arguments instead of one Array.
            Raise(src, typeof(__SyncroLocalData), "ListOfTasks", new object[] { new[] { "articles", "customers" } });
            Raise(src, typeof(__SyncroLocalData), "SyncroStart");
            Raise(src, typeof(__SyncroLocalData), "SyncroRunning", "articles", (short)10, false);
            Raise(src, typeof(__SyncroLocalData), "SyncroNotifyIndex", "customers", (KSincroLocalData)1, (short)20, false);
            Raise(src, typeof(__SyncroLocalData), "SyncroEnd");
            Raise(src, typeof(__SyncroLocalData), "SyncroError", "timeout");
            Raise(src, typeof(__easyPOSAnagrafiche), "ConnServerIsDown");

            // Removal uses the same delegates that were added; a newly written lambda would not be
            // equal to any subscription.
            order.AggiuntaQtaRigaPrecedente -= a; order.InserimentoNuovaRiga -= b; order.NuovoNumeroComandaLocale -= c;
            order.SetIdUtenteRichiestaStampa -= d; order.ForzaRefreshComanda -= e; order.GetPietanzaScontoFromUI -= g;
            sync.ListOfTasks -= h; sync.SyncroStart -= i; sync.SyncroRunning -= j; sync.SyncroNotifyIndex -= k; sync.SyncroEnd -= l; sync.SyncroError -= o;
            server.ConnServerIsDown -= s;
            ((IDisposable)order).Dispose(); ((IDisposable)sync).Dispose(); ((IDisposable)server).Dispose();
            // Adds up the sinks still advised on the three connection points; an interface with no
            // connection point counts as 0.
            Console.WriteLine("sinks left: " + (src.SinkCount(typeof(__Comanda).GUID) + src.SinkCount(typeof(__SyncroLocalData).GUID) + src.SinkCount(typeof(__easyPOSAnagrafiche).GUID)));
        }
    }
}
