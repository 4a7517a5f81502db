/*
 * Declares the COM interface behind CheckListOperazioniClass with the same four members and
 * DispIds, so calls through either type reach the same COM method.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VBRUN;

namespace Normenix
{
    [TypeLibType(4160)]
    [Guid("19800149-D0DD-47F7-A526-7A1634B6E0C5")]
    [ComImport]
    public interface _CheckListOperazioni
    {
        /// <summary>
        /// Both captions are marked [Optional], so callers using this interface may omit them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        void Init([Optional][In][Out][MarshalAs(UnmanagedType.BStr)] ref string sCaptionForm, [Optional][In][Out][MarshalAs(UnmanagedType.BStr)] ref string sCaptionInfo);

        /// <summary>
        /// typeRow is required, while testo may be omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809346)]
        void AddRow([In][Out] ref tipoRigaRiepilogo typeRow, [Optional][In][Out][MarshalAs(UnmanagedType.BStr)] ref string testo);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809347)]
        void Show([In][Out][Optional] ref FormShowConstants Modal, [Optional][In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object OwnerForm);

        /// <summary>
        /// Position, of the VB runtime's ZOrderConstants type, may be omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809348)]
        void ZOrder([Optional][In][Out] ref ZOrderConstants Position);
    }
}
