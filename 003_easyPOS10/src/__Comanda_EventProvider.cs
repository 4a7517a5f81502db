/*
 * Holds the connection point and the sink-helper list for Comanda's events. Subscribing fills them
 * through add_/remove_. The finalizer empties them by unadvising each helper's cookie and
 * releasing the connection point.
 */
using System.Runtime.InteropServices;

namespace easyPOS10
{
    /// <summary>
    /// Serves the event interface through add_/remove_. The finalizer is Dispose's cleanup too.
    /// </summary>
    sealed partial class __Comanda_EventProvider
    {
        /// <summary>
        /// These are explicit implementations, so the events are reachable only through
        /// __Comanda_Event, the type ComEventInterface routes subscriptions to.
        /// </summary>
        event __Comanda_AggiuntaQtaRigaPrecedenteEventHandler __Comanda_Event.AggiuntaQtaRigaPrecedente
        { add { add_AggiuntaQtaRigaPrecedente(value); } remove { remove_AggiuntaQtaRigaPrecedente(value); } }
        event __Comanda_InserimentoNuovaRigaEventHandler __Comanda_Event.InserimentoNuovaRiga
        { add { add_InserimentoNuovaRiga(value); } remove { remove_InserimentoNuovaRiga(value); } }
        event __Comanda_NuovoNumeroComandaLocaleEventHandler __Comanda_Event.NuovoNumeroComandaLocale
        { add { add_NuovoNumeroComandaLocale(value); } remove { remove_NuovoNumeroComandaLocale(value); } }
        event __Comanda_SetIdUtenteRichiestaStampaEventHandler __Comanda_Event.SetIdUtenteRichiestaStampa
        { add { add_SetIdUtenteRichiestaStampa(value); } remove { remove_SetIdUtenteRichiestaStampa(value); } }
        event __Comanda_ForzaRefreshComandaEventHandler __Comanda_Event.ForzaRefreshComanda
        { add { add_ForzaRefreshComanda(value); } remove { remove_ForzaRefreshComanda(value); } }
        event __Comanda_GetPietanzaScontoFromUIEventHandler __Comanda_Event.GetPietanzaScontoFromUI
        { add { add_GetPietanzaScontoFromUI(value); } remove { remove_GetPietanzaScontoFromUI(value); } }

        ~__Comanda_EventProvider()
        {
            // The whole cleanup runs under the instance's monitor, so code locking the same
            // instance never sees it half done.
            lock (this)
            {
                // The try wraps the unadvise and release because an exception escaping a finalizer
                // ends the process; the catch swallows it.
                try
                {
                    // Null means nothing is connected or cleanup already ran, so the loop and the
                    // release are skipped.
                    if (m_ConnectionPoint != null)
                    {
                        foreach (__Comanda_SinkHelper helper in m_aEventSinkHelpers)
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                    }
                }
                catch (System.Exception)
                {
                }
                // These are cleared outside the try, so even when Unadvise or ReleaseComObject
                // throws, a later run finds null and does not retry.
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
