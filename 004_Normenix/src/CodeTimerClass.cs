/*
 * A COM timer class whose Enabled, Interval, IntervalInfo and Tag properties appear as get_/set_
 * method pairs, each pair sharing one DispId. It raises OnTimer through the __CodeTimer source
 * interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Normenix
{
    /// <summary>
    /// The source interface name is a null-separated list ended by a double null, which is the form
    /// ComSourceInterfaces expects.
    /// </summary>
    [ComSourceInterfaces("Normenix.__CodeTimer\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("DDEFA4A9-F5E1-4B23-93A4-6733F21D9F3C")]
    [TypeLibType(2)]
    [ComImport]
    public class CodeTimerClass : _CodeTimer, CodeTimer, __CodeTimer_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        public virtual extern bool get_Enabled();

        /// <summary>
        /// Setters take their value by reference, so callers must pass a variable rather than a
        /// literal.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        public virtual extern void set_Enabled([In][Out] ref bool p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        public virtual extern int get_Interval();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        public virtual extern void set_Interval([In][Out] ref int p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        public virtual extern IntervalData get_IntervalInfo();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        public virtual extern void set_IntervalInfo([In][Out] ref IntervalData p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Tag();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        public virtual extern void set_Tag([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// Handlers take no arguments, which matches the parameterless OnTimer that
        /// __CodeTimer_SinkHelper implements.
        /// </summary>
        public virtual extern event __CodeTimer_OnTimerEventHandler OnTimer;
    }
}
