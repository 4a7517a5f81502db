/*
 * Exposes a COM object that takes a value through set_Value as a VARIANT and reports it back as a
 * null flag, a double or a string. The value has no getter of its own. Three types are declared:
 * the _DoubleNullable interface, a DoubleNullable interface tied by CoClass to
 * DoubleNullableClass, and that runtime-implemented class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Normenix
{
    [TypeLibType(16)]
    [ComConversionLoss]
    [Guid("AC098496-ECA5-4A41-8FEA-936CC320DC2E")]
    [ComImport]
    public interface _DoubleNullable
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Tag();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        void set_Tag([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        void set_Value([In][Out][MarshalAs(UnmanagedType.Struct)] ref object p0);

        /// <summary>
        /// IsNull, ValueToDouble and ValueToString are read-only, and together with Tag they are
        /// the only members that return data.
        /// </summary>
        [DispId(1745027074)]
        bool IsNull
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027074)]
            get;
        }

        [DispId(1745027073)]
        double ValueToDouble
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027073)]
            get;
        }

        [DispId(1745027072)]
        string ValueToString
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027072)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
    /// <summary>
    /// This interface shares the Guid of _DoubleNullable and names DoubleNullableClass as its
    /// CoClass, which lets C# code write new DoubleNullable() to create the COM object.
    /// </summary>
    [Guid("AC098496-ECA5-4A41-8FEA-936CC320DC2E")]
    [CoClass(typeof(DoubleNullableClass))]
    [ComImport]
    public interface DoubleNullable : _DoubleNullable
    {
    }
    /// <summary>
    /// This Guid is the class's own id, which differs from the interface Guid above.
    /// </summary>
    [TypeLibType(2)]
    [Guid("2E365210-10B0-4814-985B-77237CCD41F0")]
    [ComConversionLoss]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class DoubleNullableClass : _DoubleNullable, DoubleNullable
    {
        /// <summary>
        /// Every member repeats the interface's DispId, so late-bound calls by id and calls through
        /// the interface reach the same COM member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Tag();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        public virtual extern void set_Tag([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        public virtual extern void set_Value([In][Out][MarshalAs(UnmanagedType.Struct)] ref object p0);

        [DispId(1745027074)]
        public virtual extern bool IsNull
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027074)]
            get;
        }

        [DispId(1745027073)]
        public virtual extern double ValueToDouble
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027073)]
            get;
        }

        [DispId(1745027072)]
        public virtual extern string ValueToString
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027072)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
