using System;
using ComEventSource;
using Normenix;
using Xunit;
using static Tests.PrinterDriverEventTests;

namespace Tests
{
    /// <summary>
    /// Part 004's event providers on the stand-in COM event source, created as the runtime does.
    /// </summary>
    public class NormenixEventTests
    {
        [Fact]
        public void CodeTimerOnTimer()
        {
            var src = new EventSource();
            var ev = Provider<__CodeTimer_Event>(src);
            Guid iid = typeof(__CodeTimer).GUID;
            int calls = 0;
            __CodeTimer_OnTimerEventHandler h = () => calls++;
            ev.OnTimer += h;
            ev.OnTimer += h;
            src.Raise(iid, "OnTimer");
            Assert.Equal(2, calls);

            ev.OnTimer -= h;
            Assert.Equal(new[] { 2 }, src.GetConnectionPoint(iid).Cookies);
            src.Raise(iid, "OnTimer");
            Assert.Equal(3, calls);
            ev.OnTimer -= h;
            Assert.Equal(0, src.SinkCount(iid));
            ev.OnTimer += h;
            ev.OnTimer += h;
            Assert.Equal(new[] { iid, iid }, src.Requested);
            ((IDisposable)ev).Dispose();
            Assert.Equal(0, src.SinkCount(iid));
        }

        [Fact]
        public void ComboIsOK()
        {
            var src = new EventSource();
            var ev = Provider<__Due_ComboEvent_Event>(src);
            Guid iid = typeof(__Due_ComboEvent).GUID;
            int calls = 0;
            __Due_ComboEvent_isOKEventHandler h = () => calls++;
            ev.isOK += h;
            ev.isOK += h;
            src.Raise(iid, "isOK");
            Assert.Equal(2, calls);

            ev.isOK -= h;
            Assert.Equal(new[] { 2 }, src.GetConnectionPoint(iid).Cookies);
            src.Raise(iid, "isOK");
            Assert.Equal(3, calls);
            ev.isOK -= h;
            Assert.Equal(0, src.SinkCount(iid));
            ev.isOK += h;
            ev.isOK += h;
            Assert.Equal(new[] { iid, iid }, src.Requested);
            ((IDisposable)ev).Dispose();
            Assert.Equal(0, src.SinkCount(iid));
        }

        [Fact]
        public void ClassesAndEventInterfacesAreJoined()
        {
            AssertClassesJoined(typeof(CheckListOperazioniClass), typeof(CodeTimerClass), typeof(DoubleNullableClass), typeof(DueLayoutCodejockClass));
            AssertEventJoined<__CodeTimer_Event>(typeof(__CodeTimer), ev => ev.OnTimer += () => { });
            AssertEventJoined<__Due_ComboEvent_Event>(typeof(__Due_ComboEvent), ev => ev.isOK += () => { });
        }
    }
}
