using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using ComEventSource;
using PrinterDriverV10;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Part 002's event provider on the stand-in COM event source, created as the runtime does.
    /// </summary>
    public class PrinterDriverEventTests
    {
        internal static T Provider<T>(EventSource src)
        {
            Type provider = typeof(T).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
            return (T)Activator.CreateInstance(provider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { src }, null);
        }

        static int? DispId(MethodInfo m) => m.GetCustomAttribute<DispIdAttribute>()?.Value;

        /// <summary>Each class's coclass interface names it; every member of the class implements one with the same DispId.</summary>
        internal static void AssertClassesJoined(params Type[] classes)
        {
            foreach (Type cls in classes)
            {
                Type coItf = cls.GetInterfaces().Single(i => i.IsDefined(typeof(CoClassAttribute)));
                Assert.Equal(cls, coItf.GetCustomAttribute<CoClassAttribute>().CoClass);
                var targets = new List<MethodInfo>();
                foreach (Type itf in coItf.GetInterfaces())
                {
                    InterfaceMapping map = cls.GetInterfaceMap(itf);
                    Assert.Equal(map.InterfaceMethods.Select(DispId), map.TargetMethods.Select(DispId));
                    targets.AddRange(map.TargetMethods);
                }
                Assert.Empty(cls.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance).Except(targets));
            }
        }

        /// <summary>The event interface names its sink interface and provider, and the provider asks for the sink's IID.</summary>
        internal static void AssertEventJoined<T>(Type sink, Action<T> add)
        {
            var a = typeof(T).GetCustomAttribute<ComEventInterfaceAttribute>();
            Assert.Equal(sink, a.SourceInterface);
            Assert.Equal(typeof(T).Name + "Provider", a.EventProvider.Name);
            var src = new EventSource();
            add(Provider<T>(src));
            Assert.Equal(new[] { sink.GUID }, src.Requested);
        }

        [Fact]
        public void PrinterEvents()
        {
            var src = new EventSource();
            var ev = Provider<__OPOSFreeDriver_Event>(src);
            Guid iid = typeof(__OPOSFreeDriver).GUID;
            var log = new List<string>();
            __OPOSFreeDriver_ErroreStampanteEventHandler a = (ref ErroreStampante e) => { log.Add("A" + (int)e); e = ErroreStampante.err_NessunErrore; };
            __OPOSFreeDriver_stampaCompletataEventHandler b = () => log.Add("B");
            __OPOSFreeDriver_coperchioAlzatoEventHandler c = () => log.Add("C");
            __OPOSFreeDriver_cartaEsauritaEventHandler d = () => log.Add("D");
            __OPOSFreeDriver_cartaInEsaurimentoEventHandler f = () => log.Add("F");
            ev.ErroreStampante += a;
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
            Assert.Equal(new[] { 2, 3, 4, 5, 6 }, src.GetConnectionPoint(iid).Cookies);
            ev.ErroreStampante -= a;
            ev.stampaCompletata -= b;
            ev.coperchioAlzato -= c;
            ev.cartaEsaurita -= d;
            ev.cartaInEsaurimento -= f;
            Assert.Equal(0, src.SinkCount(iid));
            ev.stampaCompletata += b;
            ev.cartaEsaurita += d;
            Assert.Equal(new[] { iid, iid }, src.Requested);
            ((IDisposable)ev).Dispose();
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
