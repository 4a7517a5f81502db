using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Normenix
{
    /// <summary>
    /// Outgoing (source) interface of the combo. Its Guid is the IID __Due_ComboEvent_EventProvider
    /// asks the connection point container for.
    /// </summary>
    [TypeLibType(4240)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("61D3AC13-F977-458D-8126-E0B093A4CEF2")]
    [ComImport]
    public interface __Due_ComboEvent
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void isOK();
    }

    [ComVisible(false)]
    public delegate void __Due_ComboEvent_isOKEventHandler();

    [ComEventInterface(typeof(__Due_ComboEvent), typeof(__Due_ComboEvent_EventProvider))]
    [TypeLibType(16)]
    [ComVisible(false)]
    public interface __Due_ComboEvent_Event
    {
        event __Due_ComboEvent_isOKEventHandler isOK;
    }
}
