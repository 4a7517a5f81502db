using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Normenix
{
    /// <summary>
    /// Outgoing (source) interface of the timer. Its Guid is the IID __CodeTimer_EventProvider asks
    /// the connection point container for.
    /// </summary>
    [TypeLibType(4240)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("B6C02466-D848-4462-B130-31029883B213")]
    [ComImport]
    public interface __CodeTimer
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void OnTimer();
    }

    [ComVisible(false)]
    public delegate void __CodeTimer_OnTimerEventHandler();

    [ComEventInterface(typeof(__CodeTimer), typeof(__CodeTimer_EventProvider))]
    [TypeLibType(16)]
    [ComVisible(false)]
    public interface __CodeTimer_Event
    {
        event __CodeTimer_OnTimerEventHandler OnTimer;
    }
}
