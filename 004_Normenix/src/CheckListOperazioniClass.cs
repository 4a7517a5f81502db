/*
 * A runtime-implemented COM class whose four members have no managed body and are forwarded to the
 * registered COM object, matched to the interface members by DispId.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VBRUN;

namespace Normenix
{
    [TypeLibType(2)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3F964721-F350-4523-B983-0AAEC23285EA")]
    [ComImport]
    public class CheckListOperazioniClass : _CheckListOperazioni, CheckListOperazioni
    {
        /// <summary>
        /// Both captions are passed by reference as BSTRs, so the COM side may write changed text
        /// back into the caller's variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        public virtual extern void Init([In][Out][MarshalAs(UnmanagedType.BStr)] ref string sCaptionForm, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string sCaptionInfo);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809346)]
        public virtual extern void AddRow([In][Out] ref tipoRigaRiepilogo typeRow, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string testo);

        /// <summary>
        /// Modal and OwnerForm carry [Optional], so callers may omit them; OwnerForm is marshalled
        /// as an IDispatch pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809347)]
        public virtual extern void Show([In][Out][Optional] ref FormShowConstants Modal, [In][Out][Optional][MarshalAs(UnmanagedType.IDispatch)] ref object OwnerForm);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809348)]
        public virtual extern void ZOrder([In][Out] ref ZOrderConstants Position);
    }
}
