/*
 * Delegate types that native code can call with the Cdecl convention, where the caller clears the
 * stack. Each returns an int, and the CallBackFn overloads take zero to five arguments.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace OcfVMInterface
{
	/// <summary>
	/// The VM state is an opaque native pointer, and the function name is marshalled as an ANSI
	/// string.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int OcfVMCSFunction(IntPtr vmState, [MarshalAs(UnmanagedType.LPStr)]string strFnName);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int CallBackFn();
	
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int CallBackFn<T>( T P );

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int CallBackFn<T1, T2>( T1 P1, T2 P2 );

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int CallBackFn<T1, T2, T3>( T1 P1, T2 P2, T3 P3 );

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int CallBackFn<T1, T2, T3, T4>( T1 P1, T2 P2, T3 P3, T4 P4 );

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int CallBackFn<T1, T2, T3, T4, T5>( T1 P1, T2 P2, T3 P3, T4 P4, T5 P5 );
}
