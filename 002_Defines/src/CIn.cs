/*
 * Reads typed values from an in-memory byte stream at its current position, and exposes a
 * BinaryWriter over the same stream for writing. Numbers are decoded with BitConverter and
 * byte-swapped when NetEndian.IsBigEndian is true. Pop overloads hand values back through out
 * parameters and return the instance, so calls can be chained; the Read methods return the value
 * instead. Length-prefixed overloads first read an Int32 or UInt32 count and pass it to
 * CheckLength before allocating. Overloads given a length by the caller read that many bytes
 * directly.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

public class CIn
{
	private MemoryStream _stream;
	private BinaryWriter _writer;

	public CIn()
	{
		_stream = new MemoryStream();
		_writer = new BinaryWriter(_stream);
	}
	
	public CIn(byte[] abyData)
	{
		// Copies the array into the stream and rewinds, so the first Pop reads byte 0.
		int len = abyData.Length;
		_stream = new MemoryStream(len);
		_writer = new BinaryWriter(_stream);
		_stream.Write(abyData, 0, len);
		_stream.Position = 0;
	}

	public CIn(byte[] abyData, int iBuffSize)
	{
		// Keeps only the first iBuffSize bytes and leaves the position at their end, so later
		// writes append and ResetSeek is needed before reading; for a 10-byte array with iBuffSize
		// 4, Length and Seek are both 4.
		_stream = new MemoryStream(iBuffSize);
		_writer = new BinaryWriter(_stream);
		_stream.Write(abyData, 0, iBuffSize);
		_stream.Position = iBuffSize;
	}

	public int Seek
	{
		get	{ return (int)_stream.Position; }
	}

	public int Length
	{
		get	{ return (int)_stream.Length; }
	}

	public BinaryWriter writer
	{
		get { return _writer; }
	}

	/// <summary>
	/// Overwrites from position 0 without shrinking the stream: writing 3 bytes into an 8-byte
	/// stream leaves Length at 8, with the old last 5 bytes still in place.
	/// </summary>
	public void SetBuffer(byte[] abyData)
	{
		int len = abyData.Length;
		_stream.Position = 0;
		_stream.Write(abyData, 0, len);
		_stream.Position = 0;
	}

	/// <summary>
	/// UTF-8 by default; SetEncoder changes how Pop(out string) and ReadString decode when
	/// NetEndian.IsBigEndian is false.
	/// </summary>
	private Encoding _encoder = Encoding.GetEncoding("utf-8");
	public void SetEncoder(Encoding encoding)
	{
		_encoder = encoding;
	}

	public bool IsValid()
	{
		return true;
	}

	public void	ResetSeek()
	{
		_stream.Position = 0;
	}

	/// <summary>
	/// Scratch buffer reused by every fixed-size read on this instance, so one instance should be
	/// read by only one thread at a time.
	/// </summary>
	private byte[] _abyPopTemp = new byte[8];

	public CIn Pop(out byte arg)
	{
		// At end of stream ReadByte returns -1, which the cast turns into 255.
		arg = (byte)_stream.ReadByte();
		return this;
	}
	public CIn Pop(out Int16 arg)
	{
		_stream.Read(_abyPopTemp, 0, 2);
		// BitConverter reads in the machine's byte order; the swap below runs only when
		// NetEndian.IsBigEndian is true.
		arg = BitConverter.ToInt16(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			arg = NetEndian.SwapInt16(arg);
		}

		return this;
	}
	public CIn Pop(out Int32 arg)
	{
		_stream.Read(_abyPopTemp, 0, 4);
		arg = BitConverter.ToInt32(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			arg = NetEndian.SwapInt32(arg);
		}
		
		return this;
	}
	public CIn Pop(out Int64 arg)
	{
		_stream.Read(_abyPopTemp, 0, 8);
		arg = BitConverter.ToInt64(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			arg = NetEndian.SwapInt64(arg);
		}
		
		return this;
	}

	public CIn Pop(out UInt16 arg)
	{
		_stream.Read(_abyPopTemp, 0, 2);
		arg = BitConverter.ToUInt16(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			arg = NetEndian.SwapUInt16(arg);
		}
		
		return this;
	}
	public CIn Pop(out UInt32 arg)
	{
		_stream.Read(_abyPopTemp, 0, 4);
		arg = BitConverter.ToUInt32(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			arg = NetEndian.SwapUInt32(arg);
		}
         
		return this;
	}
	public CIn Pop(out UInt64 arg)
	{
		_stream.Read(_abyPopTemp, 0, 8);
		arg = BitConverter.ToUInt64(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			arg = NetEndian.SwapUInt64(arg);
		}
		
		return this;
	}

	public CIn Pop(out bool arg)
	{
		// Only the first scratch byte is set; 0 gives false and any other value gives true.
		_abyPopTemp[0] = (byte)_stream.ReadByte();
		arg = BitConverter.ToBoolean(_abyPopTemp, 0);
		return this;
	}
	public CIn Pop(out float arg)
	{
		_stream.Read(_abyPopTemp, 0, 4);
		arg = BitConverter.ToSingle(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			// Floats have no swap helper, so their bytes are reversed by round-tripping through
			// GetBytes.
			byte[] abySwapTemp = BitConverter.GetBytes(arg);
			Array.Reverse(abySwapTemp);
			arg = BitConverter.ToSingle(abySwapTemp, 0);
		}

		return this;
	}
	public CIn Pop(out double arg)
	{
		_stream.Read(_abyPopTemp, 0, 8);
		arg = BitConverter.ToDouble(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			byte[] abySwapTemp = BitConverter.GetBytes(arg);
			Array.Reverse(abySwapTemp);
			arg = BitConverter.ToDouble(abySwapTemp, 0);
		}

		return this;
	}

	private void CheckLength(long len)
	{
		// len is compared with the bytes left: with Length 10 and Position 4, a len of 6 passes
		// and 7 throws InvalidDataException, as does any negative len.
		if (len < 0 || len > _stream.Length - _stream.Position)
			throw new InvalidDataException("length out of range: " + len);
	}

	public CIn Pop(out byte[] arg)
	{
		int len;
		// The 4-byte count comes first in the stream, followed by exactly that many data bytes.
		Pop(out len);
		CheckLength(len);
		arg = new byte[len];
		_stream.Read(arg, 0, len);

		return this;
	}
	public CIn Pop(int iLength, out byte[] arg)
	{
		arg = new byte[iLength];
		_stream.Read(arg, 0, iLength);
		return this;
	}
	public CIn Pop(out int iLength, out byte[] arg)
	{
		Pop(out iLength);
		// Also hands the count that was read back to the caller.
		CheckLength(iLength);
		arg = new byte[iLength];
		_stream.Read(arg, 0, iLength);
		return this;
	}

	public CIn Pop(UInt32 iLength, out byte[] arg)
	{
		arg = new byte[iLength];
		_stream.Read(arg, 0, (int)iLength);
		return this;
	}
	public CIn Pop(out UInt32 iLength, out byte[] arg)
	{
		Pop(out iLength);
		// The UInt32 count widens to long, so values above int.MaxValue are rejected as longer
		// than the remaining data instead of turning negative.
		CheckLength(iLength);
		arg = new byte[iLength];
		_stream.Read(arg, 0, (int)iLength);
		return this;
	}

	public CIn Pop(out char[] arg)
	{
		int len;
		Pop(out len);
		CheckLength(len);
		arg = new char[len];
		byte[] temp = new byte[len];
		_stream.Read(temp, 0, len);
		Buffer.BlockCopy(temp, 0, arg, 0, len);
		return this;
	}

	public CIn Pop(int iLength, out char[] arg)
	{
		arg = new char[iLength];
		byte[] temp = new byte[iLength];
		_stream.Read(temp, 0, iLength);
		Buffer.BlockCopy(temp, 0, arg, 0, iLength);
		return this;
	}
	public CIn Pop(out int iLength, out char[] arg)
	{
		Pop(out iLength);
		CheckLength(iLength);
		arg = new char[iLength];
		byte[] temp = new byte[iLength];
		_stream.Read(temp, 0, iLength);
		Buffer.BlockCopy(temp, 0, arg, 0, iLength);
		return this;
	}

	public CIn Pop(out string arg)
	{
		int len = 0;
		Pop(out len);
		CheckLength(len);
		byte[] temp = new byte[len];
		_stream.Read(temp, 0, len);

		if(NetEndian.IsBigEndian)
		{
			// UTF-16 big-endian with throwOnInvalidBytes set, so malformed input throws instead of
			// being replaced.
			System.Text.Encoding enc = new UnicodeEncoding(true, true, true);
			arg = enc.GetString(temp, 0, len);
		}
		else
		{
			arg = _encoder.GetString(temp, 0, len);
		}

		return this;
	}

	/// Read methods

	public byte ReadByte()
	{
		return (byte)_stream.ReadByte();
	}
	public Int16 ReadShort()
	{
		// Same decoding as Pop(out Int16), returning the value directly.
		_stream.Read(_abyPopTemp, 0, 2);
		Int16 outarg = BitConverter.ToInt16(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			outarg = NetEndian.SwapInt16(outarg);
		}
		
		return outarg;
	}
	
	public Int32 ReadInt()
	{
		_stream.Read(_abyPopTemp, 0, 4);
		Int32 outarg = BitConverter.ToInt32(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			outarg = NetEndian.SwapInt32(outarg);
		}
		
		return outarg;
	}
	
	public Int64 ReadInt64()
	{
		_stream.Read(_abyPopTemp, 0, 8);
		long outarg = BitConverter.ToInt64(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			outarg = NetEndian.SwapInt64(outarg);
		}
		
		return outarg;
	}
	
	public UInt16 ReadUshort()
	{
		_stream.Read(_abyPopTemp, 0, 2);
		UInt16 outarg = BitConverter.ToUInt16(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			outarg = NetEndian.SwapUInt16(outarg);
		}
		
		return outarg;
	}
	
	public UInt32 ReadUint()
	{
		_stream.Read(_abyPopTemp, 0, 4);
		UInt32 outarg = BitConverter.ToUInt32(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			outarg = NetEndian.SwapUInt32(outarg);
		}
		
		return outarg;
	}
	
	public UInt64 ReadUint64()
	{
		_stream.Read(_abyPopTemp, 0, 8);
		UInt64 outarg = BitConverter.ToUInt64(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			outarg = NetEndian.SwapUInt64(outarg);
		}
		
		return outarg;
	}
	
	public bool ReadBool()
	{
		_abyPopTemp[0] = (byte)_stream.ReadByte();
		bool outarg = BitConverter.ToBoolean(_abyPopTemp, 0);
		return outarg;
	}

	public float ReadFloat()
	{
		_stream.Read(_abyPopTemp, 0, 4);
		float outarg = BitConverter.ToSingle(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			byte[] abySwapTemp = BitConverter.GetBytes(outarg);
			Array.Reverse(abySwapTemp);
			outarg = BitConverter.ToSingle(abySwapTemp, 0);
		}
		
		return outarg;
	}

	public double ReadDouble()
	{
		_stream.Read(_abyPopTemp, 0, 8);
		double outarg = BitConverter.ToDouble(_abyPopTemp, 0);
		if(NetEndian.IsBigEndian)
		{
			byte[] abySwapTemp = BitConverter.GetBytes(outarg);
			Array.Reverse(abySwapTemp);
			outarg = BitConverter.ToDouble(abySwapTemp, 0);
		}
		
		return outarg;
	}
	
	public byte[] ReadBytes(int iLength)
	{
		// iLength is not checked: it must not be negative, and if fewer bytes remain, the end of
		// the returned array stays zero.
		byte[] outarg = new byte[iLength];
		_stream.Read(outarg, 0, iLength);
		return outarg;
	}
	
	public char[] ReadChars(int iLength)
	{
		char[] outarg  = new char[iLength];
		byte[] temp    = new byte[iLength];
		_stream.Read	(temp, 0, iLength);
		Buffer.BlockCopy(temp, 0, outarg, 0, iLength);
		return outarg;
	}
	
	public string ReadString(int iLength)
	{
		string outarg = string.Empty;
		
		// Any failure, such as a negative iLength or bytes the big-endian decoder rejects, is
		// logged with the length appended, and an empty string is returned.
		try
		{
			byte[] temp = new byte[iLength];
			_stream.Read(temp, 0, iLength);
			if(NetEndian.IsBigEndian)
			{
				System.Text.Encoding enc = new UnicodeEncoding(true, true, true);
				outarg = enc.GetString(temp, 0, iLength);
			}
			else
			{
				outarg = _encoder.GetString(temp, 0, iLength);
			}
		}
		catch(Exception e)
		{
			Debug2.Log (e.ToString() + iLength);
		}
		
		return outarg;
	}
}
