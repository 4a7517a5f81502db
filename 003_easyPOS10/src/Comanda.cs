/*
 * Bridges COM events raised by a Comanda object to .NET delegates. __Comanda_EventProvider wraps
 * the object's IConnectionPointContainer and looks up one connection point on the first
 * subscription. Each add_ call then creates a fresh __Comanda_SinkHelper holding a single
 * delegate, advises it on that point and keeps it with its cookie in a list shared by all six
 * events. When the source calls a helper method, the helper forwards to its delegate only if that
 * slot is set. Removal unadvises the matching helper and, once the list is empty, releases the
 * connection point so the next add starts over.
 */
namespace easyPOS10
{

    /// <summary>
    /// FHidden keeps the type out of type-library browsers, and ClassInterfaceType.None means COM
    /// sees only the implemented __Comanda interface, which is what the connection point calls
    /// into.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class __Comanda_SinkHelper : __Comanda
    {
        /// <summary>
        /// One slot per event; a helper made by an add_ method fills just one of them, so the other
        /// five callbacks on that helper return without doing anything.
        /// </summary>
        public __Comanda_AggiuntaQtaRigaPrecedenteEventHandler? m_AggiuntaQtaRigaPrecedenteDelegate = null;
        public __Comanda_InserimentoNuovaRigaEventHandler? m_InserimentoNuovaRigaDelegate = null;
        public __Comanda_NuovoNumeroComandaLocaleEventHandler? m_NuovoNumeroComandaLocaleDelegate = null;
        public __Comanda_SetIdUtenteRichiestaStampaEventHandler? m_SetIdUtenteRichiestaStampaDelegate = null;
        public __Comanda_ForzaRefreshComandaEventHandler? m_ForzaRefreshComandaDelegate = null;
        public __Comanda_GetPietanzaScontoFromUIEventHandler? m_GetPietanzaScontoFromUIDelegate = null;
        /// <summary>
        /// Cookie returned by Advise for this helper; the matching remove_ method hands it to
        /// Unadvise to detach exactly this sink.
        /// </summary>
        public int m_dwCookie = 0;

        /// <summary>
        /// Internal so helpers are created inside this assembly, one per add_ call on the event
        /// provider.
        /// </summary>
        internal __Comanda_SinkHelper()
        {
        }

        /// <summary>
        /// The three ref arguments let the handler change the row, quantity or flag, and the caller
        /// of this method sees the new values.
        /// </summary>
        public void AggiuntaQtaRigaPrecedente(ref RigaComanda row, ref double quantity, ref bool flag)
        {
            // Reading the field once into a local means the null check and the call use the same
            // delegate even if the field is reassigned in between.
            var handler = m_AggiuntaQtaRigaPrecedenteDelegate;
            if (handler != null)
            {
                handler(ref row, ref quantity, ref flag);
                return;
            }
        }
        public void InserimentoNuovaRiga(ref double quantity, ref Pietanza dish, ref bool flag)
        {
            var handler = m_InserimentoNuovaRigaDelegate;
            if (handler != null)
            {
                handler(ref quantity, ref dish, ref flag);
                return;
            }
        }
        /// <summary>
        /// With no handler set, number is left exactly as the caller passed it.
        /// </summary>
        public void NuovoNumeroComandaLocale(ref int number)
        {
            var handler = m_NuovoNumeroComandaLocaleDelegate;
            if (handler != null)
            {
                handler(ref number);
                return;
            }
        }
        public void SetIdUtenteRichiestaStampa(ref int userId)
        {
            var handler = m_SetIdUtenteRichiestaStampaDelegate;
            if (handler != null)
            {
                handler(ref userId);
                return;
            }
        }
        public void ForzaRefreshComanda()
        {
            var handler = m_ForzaRefreshComandaDelegate;
            if (handler != null)
            {
                handler();
                return;
            }
        }
        /// <summary>
        /// A handler may assign a different Pietanza to dish; with none attached the caller's
        /// reference is unchanged.
        /// </summary>
        public void GetPietanzaScontoFromUI(ref Pietanza dish)
        {
            var handler = m_GetPietanzaScontoFromUIDelegate;
            if (handler != null)
            {
                handler(ref dish);
                return;
            }
        }
    }

    sealed partial class __Comanda_EventProvider : __Comanda_Event, System.IDisposable
    {

        /// <summary>
        /// Set by the constructor from the wrapped COM object; read only by Init to look up the
        /// connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer? m_ConnectionPointContainer = null;
        /// <summary>
        /// Holds every live sink helper for all six events in one list; null until Init runs and
        /// again after the last helper is removed.
        /// </summary>
        private System.Collections.ArrayList? m_aEventSinkHelpers = null;
        /// <summary>
        /// Null means not yet initialised or already released; the add_ methods test it to decide
        /// whether Init must run first.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint? m_ConnectionPoint = null;

        /// <summary>
        /// Lazily binds to the event source; it must run before any Advise, and runs again after a
        /// full release because both fields are reset to null then.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // The fixed IID names the outgoing interface whose connection point is requested. A
            // failing lookup surfaces as an exception, so both fields stay null and a later add
            // retries.
            System.Guid iid = new System.Guid(new byte[] { 94, 141, 38, 18, 9, 74, 3, 70, 128, 176, 65, 20, 49, 99, 143, 155 });
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)m_ConnectionPointContainer).FindConnectionPoint(ref iid, out connectionPoint);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)(connectionPoint);
            // The list is created only after the lookup succeeds, so an exception above leaves the
            // provider uninitialised.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Each subscription gets its own helper and its own Advise, so adding the same delegate
        /// twice yields two sinks, two calls per event, and needs two removes.
        /// </summary>
        public void add_AggiuntaQtaRigaPrecedente(__Comanda_AggiuntaQtaRigaPrecedenteEventHandler handler)
        {
            // The lock makes Init, Advise and the list update happen together, without
            // interleaving with a remove that is releasing the connection point.
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __Comanda_SinkHelper helper = new __Comanda_SinkHelper();
                int cookie = (int)(0);
                (m_ConnectionPoint!).Advise(helper, out cookie);
                // The cookie is stored before the helper joins the list, so any helper a remove_
                // finds already carries what Unadvise needs.
                helper.m_dwCookie = cookie;
                // If Advise throws, this line and the list insert are never reached, so no
                // subscription is recorded.
                helper.m_AggiuntaQtaRigaPrecedenteDelegate = handler;
                (m_aEventSinkHelpers!).Add(helper);
            }
        }

        /// <summary>
        /// Walks the shared list in order and detaches the first helper whose
        /// AggiuntaQtaRigaPrecedente slot equals handler; with no match, or nothing ever added, the
        /// call does nothing.
        /// </summary>
        public void remove_AggiuntaQtaRigaPrecedente(__Comanda_AggiuntaQtaRigaPrecedenteEventHandler handler)
        {
            lock (this)
            {
                // A null list means Init never ran or everything was already released, so there is
                // no sink to detach.
                if (m_aEventSinkHelpers != null)
                {
                    int count = ((System.Collections.ArrayList)(m_aEventSinkHelpers)).Count;
                    for (int i = (int)(0); i < count; i++)
                    {
                        __Comanda_SinkHelper helper = (__Comanda_SinkHelper)(((System.Collections.ArrayList)(m_aEventSinkHelpers))[i]!);
                        // The double negation reads: slot is non-null and equal to handler.
                        // Helpers for other events have a null slot here and are skipped; delegate
                        // equality compares target and method.
                        if (!((helper.m_AggiuntaQtaRigaPrecedenteDelegate == null) || !(helper.m_AggiuntaQtaRigaPrecedenteDelegate.Equals(handler))))
                        {
                            ((System.Collections.ArrayList)(m_aEventSinkHelpers)).RemoveAt(i);
                            (m_ConnectionPoint!).Unadvise(helper.m_dwCookie);
                            // count was read before RemoveAt, so count <= 1 means the list is now
                            // empty. As all six events share it, removing one of three helpers
                            // (count 3) keeps the point, while removing the last (count 1)
                            // releases it.
                            if (count <= 1)
                            {
                                // Releasing the connection point wrapper and clearing both fields
                                // makes the next add_ call run Init and look the point up again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint?)(m_ConnectionPoint));
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stops after one match; the loop bound was read before RemoveAt, so
                            // the loop cannot continue over the shortened list.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as add_AggiuntaQtaRigaPrecedente, storing the handler in the
        /// InserimentoNuovaRiga slot of a new helper.
        /// </summary>
        public void add_InserimentoNuovaRiga(__Comanda_InserimentoNuovaRigaEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __Comanda_SinkHelper helper = new __Comanda_SinkHelper();
                int cookie = (int)(0);
                (m_ConnectionPoint!).Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_InserimentoNuovaRigaDelegate = handler;
                (m_aEventSinkHelpers!).Add(helper);
            }
        }

        /// <summary>
        /// Matches only on the InserimentoNuovaRiga slot; release still waits until the list shared
        /// with the other events is empty.
        /// </summary>
        public void remove_InserimentoNuovaRiga(__Comanda_InserimentoNuovaRigaEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = ((System.Collections.ArrayList)(m_aEventSinkHelpers)).Count;
                    for (int i = (int)(0); i < count; i++)
                    {
                        __Comanda_SinkHelper helper = (__Comanda_SinkHelper)(((System.Collections.ArrayList)(m_aEventSinkHelpers))[i]!);
                        if (!((helper.m_InserimentoNuovaRigaDelegate == null) || !(helper.m_InserimentoNuovaRigaDelegate.Equals(handler))))
                        {
                            ((System.Collections.ArrayList)(m_aEventSinkHelpers)).RemoveAt(i);
                            (m_ConnectionPoint!).Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint?)(m_ConnectionPoint));
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        public void add_NuovoNumeroComandaLocale(__Comanda_NuovoNumeroComandaLocaleEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __Comanda_SinkHelper helper = new __Comanda_SinkHelper();
                int cookie = (int)(0);
                (m_ConnectionPoint!).Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_NuovoNumeroComandaLocaleDelegate = handler;
                (m_aEventSinkHelpers!).Add(helper);
            }
        }

        public void remove_NuovoNumeroComandaLocale(__Comanda_NuovoNumeroComandaLocaleEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = ((System.Collections.ArrayList)(m_aEventSinkHelpers)).Count;
                    for (int i = (int)(0); i < count; i++)
                    {
                        __Comanda_SinkHelper helper = (__Comanda_SinkHelper)(((System.Collections.ArrayList)(m_aEventSinkHelpers))[i]!);
                        if (!((helper.m_NuovoNumeroComandaLocaleDelegate == null) || !(helper.m_NuovoNumeroComandaLocaleDelegate.Equals(handler))))
                        {
                            ((System.Collections.ArrayList)(m_aEventSinkHelpers)).RemoveAt(i);
                            (m_ConnectionPoint!).Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint?)(m_ConnectionPoint));
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the filled slot differs from the other add_ methods; the helper is advised for
        /// every event of the interface.
        /// </summary>
        public void add_SetIdUtenteRichiestaStampa(__Comanda_SetIdUtenteRichiestaStampaEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __Comanda_SinkHelper helper = new __Comanda_SinkHelper();
                int cookie = (int)(0);
                (m_ConnectionPoint!).Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_SetIdUtenteRichiestaStampaDelegate = handler;
                (m_aEventSinkHelpers!).Add(helper);
            }
        }

        public void remove_SetIdUtenteRichiestaStampa(__Comanda_SetIdUtenteRichiestaStampaEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = ((System.Collections.ArrayList)(m_aEventSinkHelpers)).Count;
                    for (int i = (int)(0); i < count; i++)
                    {
                        __Comanda_SinkHelper helper = (__Comanda_SinkHelper)(((System.Collections.ArrayList)(m_aEventSinkHelpers))[i]!);
                        if (!((helper.m_SetIdUtenteRichiestaStampaDelegate == null) || !(helper.m_SetIdUtenteRichiestaStampaDelegate.Equals(handler))))
                        {
                            ((System.Collections.ArrayList)(m_aEventSinkHelpers)).RemoveAt(i);
                            (m_ConnectionPoint!).Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint?)(m_ConnectionPoint));
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        public void add_ForzaRefreshComanda(__Comanda_ForzaRefreshComandaEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __Comanda_SinkHelper helper = new __Comanda_SinkHelper();
                int cookie = (int)(0);
                (m_ConnectionPoint!).Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ForzaRefreshComandaDelegate = handler;
                (m_aEventSinkHelpers!).Add(helper);
            }
        }

        public void remove_ForzaRefreshComanda(__Comanda_ForzaRefreshComandaEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = ((System.Collections.ArrayList)(m_aEventSinkHelpers)).Count;
                    for (int i = (int)(0); i < count; i++)
                    {
                        __Comanda_SinkHelper helper = (__Comanda_SinkHelper)(((System.Collections.ArrayList)(m_aEventSinkHelpers))[i]!);
                        if (!((helper.m_ForzaRefreshComandaDelegate == null) || !(helper.m_ForzaRefreshComandaDelegate.Equals(handler))))
                        {
                            ((System.Collections.ArrayList)(m_aEventSinkHelpers)).RemoveAt(i);
                            (m_ConnectionPoint!).Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint?)(m_ConnectionPoint));
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        public void add_GetPietanzaScontoFromUI(__Comanda_GetPietanzaScontoFromUIEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __Comanda_SinkHelper helper = new __Comanda_SinkHelper();
                int cookie = (int)(0);
                (m_ConnectionPoint!).Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_GetPietanzaScontoFromUIDelegate = handler;
                (m_aEventSinkHelpers!).Add(helper);
            }
        }

        /// <summary>
        /// A handler subscribed to another event never matches here, even if it is the same
        /// delegate, because only this slot is compared.
        /// </summary>
        public void remove_GetPietanzaScontoFromUI(__Comanda_GetPietanzaScontoFromUIEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = ((System.Collections.ArrayList)(m_aEventSinkHelpers)).Count;
                    for (int i = (int)(0); i < count; i++)
                    {
                        __Comanda_SinkHelper helper = (__Comanda_SinkHelper)(((System.Collections.ArrayList)(m_aEventSinkHelpers))[i]!);
                        if (!((helper.m_GetPietanzaScontoFromUIDelegate == null) || !(helper.m_GetPietanzaScontoFromUIDelegate.Equals(handler))))
                        {
                            ((System.Collections.ArrayList)(m_aEventSinkHelpers)).RemoveAt(i);
                            (m_ConnectionPoint!).Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint?)(m_ConnectionPoint));
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the object lacks IConnectionPointContainer; no
        /// connection point is looked up until the first add_ call.
        /// </summary>
        public __Comanda_EventProvider(object RCWObj)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)RCWObj;
        }

        public void Dispose()
        {
            // C# calls no Finalize by name; Invoke dispatches virtually to this type's finalizer.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Suppressing finalization after the explicit call keeps the garbage collector from
            // running the same finalizer a second time.
            System.GC.SuppressFinalize(this);
        }
    }
}
