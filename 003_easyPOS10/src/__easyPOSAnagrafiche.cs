using System.Runtime.InteropServices;

namespace easyPOS10
{
    /// <summary>
    /// Source interface of easyPOSAnagrafiche; its Guid is the IID its event provider asks for.
    /// </summary>
    [Guid("DE60C170-E7FB-4D95-AAF0-BE2AF23DDFA5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(4240)]
    [ComImport]
    public interface __easyPOSAnagrafiche
    {
        [DispId(1)]
        void ConnServerIsDown();
    }

    [ComVisible(false)]
    public delegate void __easyPOSAnagrafiche_ConnServerIsDownEventHandler();

    [ComEventInterface(typeof(__easyPOSAnagrafiche), typeof(__easyPOSAnagrafiche_EventProvider))]
    [ComVisible(false)]
    [TypeLibType(16)]
    public interface __easyPOSAnagrafiche_Event
    {
        event __easyPOSAnagrafiche_ConnServerIsDownEventHandler ConnServerIsDown;
    }
}
