using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using ComEventSource;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The checks shared by the interop parts' tests.
    /// </summary>
    public static class ComEvents
    {
        private static int? DispId(MethodInfo m) => m.GetCustomAttribute<DispIdAttribute>()?.Value;

        /// <summary>Each class's coclass interface names it; every member of the class implements one with the same DispId.</summary>
        public static void AssertClassesJoined(params Type[] classes)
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
        public static void AssertEventJoined<T>(Type sink, Action<T> add)
        {
            var a = typeof(T).GetCustomAttribute<ComEventInterfaceAttribute>();
            Assert.Equal(sink, a.SourceInterface);
            Assert.Equal(typeof(T).Name + "Provider", a.EventProvider.Name);
            var src = new EventSource();
            add(src.Provider<T>());
            Assert.Equal(new[] { sink.GUID }, src.Requested);
        }

        /// <summary>A provider of one event without arguments: add twice, raise, remove one, release on the last remove, find again, Dispose.</summary>
        public static void AssertSingleEventLifecycle<T>(Type sink, string name, Action<T> add, Action<T> remove, Func<int> calls)
        {
            var src = new EventSource();
            T ev = src.Provider<T>();
            Guid iid = sink.GUID;
            add(ev);
            add(ev);
            src.Raise(iid, name);
            Assert.Equal(2, calls());

            remove(ev);
            Assert.Equal(new[] { 2 }, src.GetConnectionPoint(iid).Cookies);
            src.Raise(iid, name);
            Assert.Equal(3, calls());
            remove(ev);
            Assert.Equal(0, src.SinkCount(iid));
            add(ev);
            add(ev);
            Assert.Equal(new[] { iid, iid }, src.Requested);
            ((IDisposable)ev).Dispose();
            Assert.Equal(0, src.SinkCount(iid));
        }
    }
}
