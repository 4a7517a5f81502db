// Stand-in for a COM server's event source (connection-point container); no COM server can be had here.
using System.Runtime.InteropServices;

namespace ComEventSource
{
    /// <summary>[ComImport] base that makes derived managed objects COM objects (Marshal.IsComObject, ReleaseComObject work).</summary>
    /// <remarks>Mono hands out derived instances through a proxy: call their methods and properties, never their fields.</remarks>
    [ComImport, Guid("7028C206-1AF6-4558-BC78-D3AC304EAA0D")]
    public class ComObjectBase
    {
    }
}
