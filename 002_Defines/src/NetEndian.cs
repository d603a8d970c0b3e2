using System;
using System.Buffers.Binary;

/// <summary>
/// Byte-order helpers for the wire, which is little-endian; CIn and COut swap only on a
/// big-endian host.
/// </summary>
public static class NetEndian
{
	public static bool IsBigEndian
	{
		get { return !BitConverter.IsLittleEndian; }
	}

	public static Int16 SwapInt16(Int16 v)		{ return BinaryPrimitives.ReverseEndianness(v); }
	public static Int32 SwapInt32(Int32 v)		{ return BinaryPrimitives.ReverseEndianness(v); }
	public static Int64 SwapInt64(Int64 v)		{ return BinaryPrimitives.ReverseEndianness(v); }
	public static UInt16 SwapUInt16(UInt16 v)	{ return BinaryPrimitives.ReverseEndianness(v); }
	public static UInt32 SwapUInt32(UInt32 v)	{ return BinaryPrimitives.ReverseEndianness(v); }
	public static UInt64 SwapUInt64(UInt64 v)	{ return BinaryPrimitives.ReverseEndianness(v); }
}
