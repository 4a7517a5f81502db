/*
 * Runs the shared single-event lifecycle check on two event interfaces whose handlers take no
 * arguments. It also checks that four classes and both event interfaces are tied to their coclass
 * and sink interfaces.
 */
using System;
using Normenix;
using Xunit;
using static Tests.ComEvents;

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
            // The handler closes over calls, so the count lambda passed below reads the live value
            // after each raise or remove.
            int calls = 0;
            __CodeTimer_OnTimerEventHandler h = () => calls++;
            AssertSingleEventLifecycle<__CodeTimer_Event>(typeof(__CodeTimer), "OnTimer", ev => ev.OnTimer += h, ev => ev.OnTimer -= h, () => calls);
        }

        [Fact]
        public void ComboIsOK()
        {
            int calls = 0;
            __Due_ComboEvent_isOKEventHandler h = () => calls++;
            AssertSingleEventLifecycle<__Due_ComboEvent_Event>(typeof(__Due_ComboEvent), "isOK", ev => ev.isOK += h, ev => ev.isOK -= h, () => calls);
        }

        [Fact]
        public void ClassesAndEventInterfacesAreJoined()
        {
            AssertClassesJoined(typeof(CheckListOperazioniClass), typeof(CodeTimerClass), typeof(DoubleNullableClass), typeof(DueLayoutCodejockClass));
            // The added handler does nothing, because the check only needs the provider to request
            // the sink's IID.
            AssertEventJoined<__CodeTimer_Event>(typeof(__CodeTimer), ev => ev.OnTimer += () => { });
            AssertEventJoined<__Due_ComboEvent_Event>(typeof(__Due_ComboEvent), ev => ev.isOK += () => { });
        }
    }
}
