using System;
using ComEventSource;
using Normenix;

namespace Examples
{
    /// <summary>
    /// Part 004 as a .NET caller uses the code timer's and the combo's events, raised by the stand-in COM event source.
    /// </summary>
    public static class Example004
    {
        public static void Run(string[] args)
        {
            var src = new EventSource();
            var timer = src.Provider<__CodeTimer_Event>();
            var combo = src.Provider<__Due_ComboEvent_Event>();
            __CodeTimer_OnTimerEventHandler t = () => Console.WriteLine("OnTimer");
            __Due_ComboEvent_isOKEventHandler k = () => Console.WriteLine("isOK");
            timer.OnTimer += t;
            combo.isOK += k;
            src.Raise(typeof(__CodeTimer).GUID, "OnTimer");
            src.Raise(typeof(__Due_ComboEvent).GUID, "isOK");
            timer.OnTimer -= t;
            combo.isOK -= k;
            Console.WriteLine("sinks after remove: " + (src.SinkCount(typeof(__CodeTimer).GUID) + src.SinkCount(typeof(__Due_ComboEvent).GUID)));
            ((IDisposable)timer).Dispose();
            ((IDisposable)combo).Dispose();
        }
    }
}
