/*
 * Declares a COM object whose methods receive controls and forms as IDispatch references. Some of
 * these calls also take an Easypos_SkinManager, and three return integer ids. The
 * _DueLayoutCodejock interface lists the members, and DueLayoutCodejock links that interface to
 * DueLayoutCodejockClass through CoClass. The class forwards each member to COM under the same
 * DispId. Every parameter is passed by reference, so callers must supply variables rather than
 * literals or expressions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XtremeSuiteControls;

namespace Normenix
{
    [Guid("2D8C304F-3F7C-4EAE-994B-BF36C91F60C9")]
    [TypeLibType(16)]
    [ComImport]
    public interface _DueLayoutCodejock
    {
        /// <summary>
        /// The control is passed late-bound as IDispatch, while the skin manager goes as a typed
        /// interface pointer; coloreTesto is an OLE_COLOR carried as uint and may be omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809344)]
        void SetupReportControlMetroStyle([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifGriglia, [In][Out][MarshalAs(UnmanagedType.Interface)] ref Easypos_SkinManager rifTo_EasyposSkinManager, [Optional][In][Out][ComAliasName("stdole.OLE_COLOR")] ref uint coloreTesto);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        void SetupReportControl([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifGriglia);

        /// <summary>
        /// When isStaticFrame is omitted, it takes its DefaultParameterValue of true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809347)]
        void SetUpTabControl([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifTab, [Optional][In][Out][DefaultParameterValue(true)] ref bool isStaticFrame);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809348)]
        void SetUpTabControlMetroStyle([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifTab, [In][Out][MarshalAs(UnmanagedType.Interface)] ref Easypos_SkinManager rifTo_EasyposSkinManager, [Optional][In][Out][DefaultParameterValue(true)] ref bool isStaticFrame);

        /// <summary>
        /// setAppearanceForm and setAppearanceFormNoApplySkinColor take the same single form
        /// reference and, on this side, differ only by DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809350)]
        void setAppearanceForm([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifForm);

        /// <summary>
        /// An omitted forceAppearance takes default(AppearanceStyle), which is the enum's zero
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809351)]
        void setAppearanceUserControl([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifListOfControl, [Optional][In][Out][DefaultParameterValue(default(AppearanceStyle))] ref AppearanceStyle forceAppearance);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809353)]
        void setAppearanceFormNoApplySkinColor([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifForm);

        /// <summary>
        /// These three methods take no arguments and return an int, and the COM side decides what
        /// the returned number means.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809355)]
        int IdSchemaColoriAttivoInDueV18_2_0();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809358)]
        int IdSchemaColoriAttivoInEasyposV18_2_0();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809359)]
        int IdSchemaColoriAttivoInSpeedyV18_2_0();
    }
    /// <summary>
    /// Carries the interface Guid and names DueLayoutCodejockClass as its CoClass, so new
    /// DueLayoutCodejock() creates the COM object.
    /// </summary>
    [Guid("2D8C304F-3F7C-4EAE-994B-BF36C91F60C9")]
    [CoClass(typeof(DueLayoutCodejockClass))]
    [ComImport]
    public interface DueLayoutCodejock : _DueLayoutCodejock
    {
    }
    /// <summary>
    /// The class Guid differs from the interface Guid; it is the id used to create the object.
    /// </summary>
    [Guid("521BCCBC-0831-459F-8605-3F75397E018F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    [TypeLibType(11)]
    public class DueLayoutCodejockClass : _DueLayoutCodejock, DueLayoutCodejock
    {
        /// <summary>
        /// Signatures, optional markers and defaults match the interface exactly, so a call behaves
        /// the same whether it goes through the class or the interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809344)]
        public virtual extern void SetupReportControlMetroStyle([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifGriglia, [In][Out][MarshalAs(UnmanagedType.Interface)] ref Easypos_SkinManager rifTo_EasyposSkinManager, [Optional][In][Out][ComAliasName("stdole.OLE_COLOR")] ref uint coloreTesto);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        public virtual extern void SetupReportControl([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifGriglia);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809347)]
        public virtual extern void SetUpTabControl([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifTab, [Optional][In][Out][DefaultParameterValue(true)] ref bool isStaticFrame);

        /// <summary>
        /// Takes the same arguments as SetUpTabControl plus the skin manager, and isStaticFrame
        /// again defaults to true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809348)]
        public virtual extern void SetUpTabControlMetroStyle([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifTab, [In][Out][MarshalAs(UnmanagedType.Interface)] ref Easypos_SkinManager rifTo_EasyposSkinManager, [Optional][In][Out][DefaultParameterValue(true)] ref bool isStaticFrame);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809350)]
        public virtual extern void setAppearanceForm([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifForm);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809351)]
        public virtual extern void setAppearanceUserControl([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifListOfControl, [Optional][In][Out][DefaultParameterValue(default(AppearanceStyle))] ref AppearanceStyle forceAppearance);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809353)]
        public virtual extern void setAppearanceFormNoApplySkinColor([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object rifForm);

        /// <summary>
        /// The returned ints come straight from the COM object with no managed check.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809355)]
        public virtual extern int IdSchemaColoriAttivoInDueV18_2_0();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809358)]
        public virtual extern int IdSchemaColoriAttivoInEasyposV18_2_0();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809359)]
        public virtual extern int IdSchemaColoriAttivoInSpeedyV18_2_0();
    }
}
