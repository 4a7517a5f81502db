/*
 * Declares the events a Comanda COM object raises and the .NET side of subscribing to them.
 * __Comanda lists the outgoing calls by DispId, and the delegates repeat their signatures. Through
 * ComEventInterface, __Comanda_Event sends each += and -= to __Comanda_EventProvider. Most
 * arguments are by reference, so a handler's assignment to quantity, flag, number or dish reaches
 * the object that raised the event.
 */
using System.Runtime.InteropServices;

namespace easyPOS10
{
    /// <summary>
    /// Source interface of Comanda; its Guid is the IID its event provider asks for.
    /// </summary>
    [Guid("12268D5E-4A09-4603-80B0-411431638F9B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(4240)]
    [ComImport]
    public interface __Comanda
    {
        /// <summary>
        /// row and dish arrive as interface pointers to RigaComanda and Pietanza. Neither declares
        /// a member, so a handler can only keep them or pass them on.
        /// </summary>
        [DispId(1)]
        void AggiuntaQtaRigaPrecedente([In][Out][MarshalAs(UnmanagedType.Interface)] ref RigaComanda row, [In][Out] ref double quantity, [In][Out] ref bool flag);
        [DispId(2)]
        void InserimentoNuovaRiga([In][Out] ref double quantity, [In][Out][MarshalAs(UnmanagedType.Interface)] ref Pietanza dish, [In][Out] ref bool flag);
        [DispId(3)]
        void NuovoNumeroComandaLocale([In][Out] ref int number);
        [DispId(4)]
        void SetIdUtenteRichiestaStampa([In][Out] ref int userId);
        [DispId(5)]
        void ForzaRefreshComanda();
        [DispId(6)]
        void GetPietanzaScontoFromUI([In][Out][MarshalAs(UnmanagedType.Interface)] ref Pietanza dish);
    }

    /// <summary>
    /// ComVisible(false) keeps these delegates out of COM. Each parameter list must stay identical
    /// to its source method's, order and ref included.
    /// </summary>
    [ComVisible(false)]
    public delegate void __Comanda_AggiuntaQtaRigaPrecedenteEventHandler(ref RigaComanda row, ref double quantity, ref bool flag);
    [ComVisible(false)]
    public delegate void __Comanda_InserimentoNuovaRigaEventHandler(ref double quantity, ref Pietanza dish, ref bool flag);
    [ComVisible(false)]
    public delegate void __Comanda_NuovoNumeroComandaLocaleEventHandler(ref int number);
    [ComVisible(false)]
    public delegate void __Comanda_SetIdUtenteRichiestaStampaEventHandler(ref int userId);
    [ComVisible(false)]
    public delegate void __Comanda_ForzaRefreshComandaEventHandler();
    [ComVisible(false)]
    public delegate void __Comanda_GetPietanzaScontoFromUIEventHandler(ref Pietanza dish);

    [ComEventInterface(typeof(__Comanda), typeof(__Comanda_EventProvider))]
    [ComVisible(false)]
    [TypeLibType(16)]
    public interface __Comanda_Event
    {
        event __Comanda_AggiuntaQtaRigaPrecedenteEventHandler AggiuntaQtaRigaPrecedente;
        event __Comanda_InserimentoNuovaRigaEventHandler InserimentoNuovaRiga;
        event __Comanda_NuovoNumeroComandaLocaleEventHandler NuovoNumeroComandaLocale;
        event __Comanda_SetIdUtenteRichiestaStampaEventHandler SetIdUtenteRichiestaStampa;
        event __Comanda_ForzaRefreshComandaEventHandler ForzaRefreshComanda;
        event __Comanda_GetPietanzaScontoFromUIEventHandler GetPietanzaScontoFromUI;
    }

    /// <summary>
    /// Empty interfaces: they type the interface-pointer arguments and expose no calls.
    /// </summary>
    [Guid("1297476E-77D6-4BAA-A1E8-19ECC977DDC3")]
    [TypeLibType(4160)]
    [ComImport]
    public interface RigaComanda
    {
    }

    [Guid("006F1AE9-658F-4ABC-9AB3-26983380E6CD")]
    [TypeLibType(4160)]
    [ComImport]
    public interface Pietanza
    {
    }
}
