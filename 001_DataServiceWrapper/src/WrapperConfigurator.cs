/*
 * Stores the connection string, service URL and credentials given to Configure and passes them
 * into handlers built by BuildHandler; until Configure runs, each of them is null.
 */
using DataServiceWrapper.Handlers;
using DataServiceWrapper.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace DataServiceWrapper
{
    /// <summary>
    /// Classe configuratrice del wrapper.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None),
         Guid("D72F9F90-5A5F-512B-8F77-E0F3B7B7B77F"),
         ComSourceInterfaces(typeof(IWrapperConfigurator))]
    public class WrapperConfigurator : IWrapperConfigurator
    {
        // Configurazioni
        private string connectionDB;
        private string URL;
        private string userWS;
        private string pwdWS;
        #region IWrapperConfigurator Members

        public void Configure(string connDB, string wsURL, string user, string pwd)
        {
            connectionDB = connDB;
            URL = wsURL;
            userWS = user;
            pwdWS = pwd;
        }

        public IHandler BuildHandler(HandlerTypes tipo)
        {
            switch (tipo)
            {
                case HandlerTypes.GIACENZA_HANDLER:
                    {
                        // The handler gets the values held now; a later Configure call does not
                        // change handlers already built.
                        return new GiacenzaHandler(connectionDB, URL, userWS, pwdWS);
                    }
            }
            // Any other handler type yields null.
            return null;
        }

        #endregion
    }
}
