/*
 * Declares the COM-visible dual interface that a client uses to pass database and web-service
 * settings and get a handler by type, and declares the enum of handler types.
 */
using System;
using System.Runtime.InteropServices;
using DataServiceWrapper.Interfaces;
using log4net;

namespace DataServiceWrapper
{
    /// <summary>
    /// Metodi di configurazione obbligatori
    /// </summary>
    [Guid("7B3CAB33-A3D3-6BA7-984D-EED1C2948EB1")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IWrapperConfigurator
    {
        [DispId(1)]
        void Configure(string connDB,string wsURL,string user,string pwd);


        [DispId(2)]
        IHandler BuildHandler(HandlerTypes tipo);
    }

    public enum HandlerTypes
    {
        /// <summary>
        /// The only handler type, so COM clients pass 0.
        /// </summary>
        GIACENZA_HANDLER=0
    }
}
