using System;
using System.Runtime.InteropServices;

namespace DataServiceWrapper.Interfaces
{
    /// <summary>
    /// Common type of the handlers that IWrapperConfigurator.BuildHandler returns; callers cast it
    /// to the interface of the handler type they asked for.
    /// </summary>
    [Guid("7B3CAB33-A3D3-6BA7-984D-AAB1C2948EB2")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHandler
    {
    }
}
