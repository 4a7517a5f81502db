/*
 * Each of the three class interfaces has a coclass interface with the same Guid, whose CoClass
 * attribute makes `new AnagraficaSconti()`, `new BancaCliente()` or `new BuonoPasto()` create the
 * matching ...Class object. Properties appear as get_/set_ method pairs that share one DispId,
 * which is how IDispatch tells a property get from a put on the same member. Setters take the new
 * value by reference. Every parameter is [In][Out], so the COM object may write back into the
 * caller's variables, and strings travel as BSTRs.
 */
using System.Runtime.InteropServices;

namespace easyPOS10
{
    /// <summary>
    /// Class interfaces of the three classes (DispIds as on the classes) and their coclass interfaces.
    /// </summary>
    [Guid("4600CC35-4F71-42A2-84A9-CA64EA8AD4BA")]
    [TypeLibType(4160)]
    [ComImport]
    public interface _AnagraficaSconti
    {
        /// <summary>
        /// Only a success flag is returned. Because all four inputs are by reference, the callee
        /// may also change the caller's variables.
        /// </summary>
        [DispId(1610809347)]
        bool AddNew([In][Out] ref kTipoSconto TipoSconto, [In][Out] ref double valore, [In][Out] ref int Posizione, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string Descrizione);
        /// <summary>
        /// Takes the same fields as AddNew, preceded by the ID of the entry to change.
        /// </summary>
        [DispId(1610809348)]
        bool Modify([In][Out] ref int ID, [In][Out] ref kTipoSconto TipoSconto, [In][Out] ref double valore, [In][Out] ref int Posizione, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string Descrizione);
        [DispId(1610809349)]
        bool Delete([In][Out] ref int ID);
    }

    [Guid("4600CC35-4F71-42A2-84A9-CA64EA8AD4BA")]
    [CoClass(typeof(AnagraficaScontiClass))]
    [ComImport]
    public interface AnagraficaSconti : _AnagraficaSconti
    {
    }

    public enum kTipoSconto
    {
    }

    [Guid("475E1565-E492-47D7-B05C-66659528C391")]
    [TypeLibType(4160)]
    [ComImport]
    public interface _BancaCliente
    {
        [DispId(1610809353)]
        void Init([In][Out] ref int ID, [In][Out] ref int idCli);
        [DispId(1610809354)]
        void nuovaBanca();
        [DispId(1610809355)]
        void eliminaBanca();
        /// <summary>
        /// get_ID and set_ID both carry DispId 1745027080, so they form one property: a get reads
        /// it and a put writes it.
        /// </summary>
        [DispId(1745027080)]
        int get_ID();
        [DispId(1745027080)]
        void set_ID([In][Out] ref int p0);
        [DispId(1745027079)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_nome();
        [DispId(1745027079)]
        void set_nome([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(1745027078)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_filiale();
        [DispId(1745027078)]
        void set_filiale([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(1745027077)]
        int get_idClienteBanca();
        [DispId(1745027077)]
        void set_idClienteBanca([In][Out] ref int p0);
        [DispId(1745027076)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ABI();
        [DispId(1745027076)]
        void set_ABI([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(1745027075)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CAB();
        [DispId(1745027075)]
        void set_CAB([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(1745027074)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CIN();
        [DispId(1745027074)]
        void set_CIN([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(1745027073)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SIA();
        [DispId(1745027073)]
        void set_SIA([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(1745027072)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_contoCorrente();
        [DispId(1745027072)]
        void set_contoCorrente([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
    }

    [Guid("475E1565-E492-47D7-B05C-66659528C391")]
    [CoClass(typeof(BancaClienteClass))]
    [ComImport]
    public interface BancaCliente : _BancaCliente
    {
    }

    [Guid("0ADB2CA5-C8AA-4568-BD50-1E603AD52D45")]
    [TypeLibType(4160)]
    [ComImport]
    public interface _BuonoPasto
    {
        [DispId(1610809353)]
        void load([In][Out] ref int ID);
        /// <summary>
        /// Here the setter comes before the getter in most pairs. Keep this order, since it fixes
        /// the vtable slot each call goes to, and sorting the members would send calls to the wrong
        /// slot.
        /// </summary>
        [DispId(1745027080)]
        void set_colorePulsante([In][Out] ref int p0);
        [DispId(1745027080)]
        int get_colorePulsante();
        [DispId(1745027079)]
        void set_ordinePulsante([In][Out] ref int p0);
        [DispId(1745027079)]
        int get_ordinePulsante();
        [DispId(1745027078)]
        void set_IsBuonoElettronico([In][Out] ref bool p0);
        [DispId(1745027078)]
        bool get_IsBuonoElettronico();
        [DispId(1745027077)]
        void set_ID([In][Out] ref int p0);
        [DispId(1745027077)]
        int get_ID();
        [DispId(1745027075)]
        void set_Descrizione([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(1745027075)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Descrizione();
        /// <summary>
        /// Importo, Sconto and aliquotaIva are doubles, so decimal amounts such as 0.1 are held in
        /// binary floating point and may not be exact.
        /// </summary>
        [DispId(1745027074)]
        double get_Importo();
        [DispId(1745027074)]
        void set_Importo([In][Out] ref double p0);
        [DispId(1745027073)]
        double get_Sconto();
        [DispId(1745027073)]
        void set_Sconto([In][Out] ref double p0);
        [DispId(1745027072)]
        double get_aliquotaIva();
        [DispId(1745027072)]
        void set_aliquotaIva([In][Out] ref double p0);
        [DispId(1610809354)]
        bool eliminaBuonoPasto();
        [DispId(1610809355)]
        int creaBuonoPasto();
    }

    [Guid("0ADB2CA5-C8AA-4568-BD50-1E603AD52D45")]
    [CoClass(typeof(BuonoPastoClass))]
    [ComImport]
    public interface BuonoPasto : _BuonoPasto
    {
    }
}
