/*
 * Declares the COM contracts for a display driver object and a component checker. Each class
 * interface (_ChkComponents, _DisplayDriver) carries the methods and their DispIds. Its coclass
 * interface has the same Guid plus a CoClass attribute, so `new DisplayDriver()` creates
 * DisplayDriverClass. Almost every argument is [In, Out] ref, so whatever the COM object writes
 * back replaces the caller's variable, and most results are VARIANTs returned as object.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Scripting;

namespace PrinterDriverV10
{
    /// <summary>
    /// Dual and non-extensible: the declaration order fixes the vtable slots, so members must not
    /// be reordered or inserted unless the COM side matches.
    /// </summary>
    [ComImport]
    [Guid("9D1DC1C1-CCD1-49B6-95C3-6C292D9D13C5")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _ChkComponents
    {
        /// <summary>
        /// InternalCall with the Runtime code type means the runtime supplies the body and forwards
        /// the call to the COM object. The tipoECR value crosses as an integer, and whatever the
        /// callee stores comes back into the caller's variable.
        /// </summary>
        [DispId(0x60030000)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool NeedSpecialPackage([In, Out] ref tipoECR loctipoEcr);
    }

    /// <summary>
    /// Sharing the Guid of _ChkComponents makes both names reach one COM interface. The CoClass
    /// attribute is what lets `new ChkComponents()` compile and create ChkComponentsClass.
    /// </summary>
    [ComImport]
    [Guid("9D1DC1C1-CCD1-49B6-95C3-6C292D9D13C5")]
    [CoClass(typeof(ChkComponentsClass))]
    public interface ChkComponents : _ChkComponents
    {
    }

    [ComImport]
    [ComConversionLoss]
    [Guid("11A5DF6A-BCF0-4CA8-9507-9B5FD382C2DA")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _DisplayDriver
    {
        /// <summary>
        /// riga is a 16-bit short and testo a BSTR, both passed by reference. The VARIANT result
        /// arrives as object, so callers check its runtime type before using it.
        /// </summary>
        [DispId(0x6003000C)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ShowRowDisplay([In, Out] ref short riga, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string testo);
        [DispId(0x6003000D)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object UseFiscalDriver([In, Out] ref bool Value, [In, Out] ref tipoECR FiscalDriverType);
        [DispId(0x6003000E)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DisplayOpen();
        [DispId(0x6003000F)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DisplayClose();
        [DispId(0x60030010)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ResetDisplay();
        [DispId(0x60030011)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ForceEntertainmentMessage();
        [DispId(0x60030012)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object SetRowEntertainmentDisplay([In, Out] ref short riga, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string testo, [In, Out] ref kk_EntertainmentDisplayType tipo, [In, Out] ref int speedMilliseconds);
        /// <summary>
        /// No return value: the result is the Dictionary the ref interface pointer refers to after
        /// the call.
        /// </summary>
        [DispId(0x60030015)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void getDictOf_StandardDisplayType([In, Out, MarshalAs(UnmanagedType.Interface)] ref Dictionary dictOf_StandardDisplayType);
    }

    [ComImport]
    [Guid("11A5DF6A-BCF0-4CA8-9507-9B5FD382C2DA")]
    [CoClass(typeof(DisplayDriverClass))]
    public interface DisplayDriver : _DisplayDriver
    {
    }

    /// <summary>
    /// The explicit values 0, 1 and 2 are what crosses the COM boundary as integers, so they must
    /// stay as they are.
    /// </summary>
    [Guid("8BCD0600-FA70-47AA-9135-7E44637EE370")]
    public enum tipoECR
    {
        ecr_Nessuno = 0,
        ecr_Epson = 1,
        ecr_Custom = 2
    }

    [Guid("5C24CB25-7247-4895-996C-39F42EC50574")]
    public enum kk_EntertainmentDisplayType
    {
        kk_Fisso = 0,
        kk_Scorrevole = 1
    }
}
