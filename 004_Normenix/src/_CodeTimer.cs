/*
 * Declares the COM interface of the timer, which CodeTimerClass implements with the same ids. It
 * has four properties, and each is split into a getter and a setter that share one DispId.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Normenix
{
    [TypeLibType(4160)]
    [Guid("D07804D8-CBF1-4985-8BB1-3101029883B2")]
    [ComImport]
    public interface _CodeTimer
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        bool get_Enabled();

        /// <summary>
        /// The setter takes its value by reference, so callers must pass a variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        void set_Enabled([In][Out] ref bool p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        int get_Interval();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        void set_Interval([In][Out] ref int p0);

        /// <summary>
        /// IntervalData is a structure type; the getter returns it and the setter takes it by
        /// reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        IntervalData get_IntervalInfo();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        void set_IntervalInfo([In][Out] ref IntervalData p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Tag();

        /// <summary>
        /// Tag travels as a BSTR in both directions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        void set_Tag([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
    }
}
