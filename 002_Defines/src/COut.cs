using System;
using System.IO;
using System.Text;

/// <summary>
/// Writes values to a MemoryStream in little-endian wire order, swapping on big-endian hosts: the
/// mirror of CIn. Push calls chain; the Add writes are the same writes without the chain.
/// </summary>
public class COut
{
	private MemoryStream _stream;
	private Encoding _encoder = Encoding.GetEncoding("utf-8");

	public COut()
	{
		_stream = new MemoryStream();
	}

	public COut(int iCapacity)
	{
		_stream = new MemoryStream(iCapacity);
	}

	public int Length
	{
		get { return (int)_stream.Length; }
	}

	public bool IsValid()
	{
		return true;
	}

	/// <summary>
	/// Empties the writer, so the next ToArray holds only what is pushed after this.
	/// </summary>
	public void ResetSeek()
	{
		_stream.Position = 0;
		_stream.SetLength(0);
	}

	public byte[] ToArray()
	{
		return _stream.ToArray();
	}

	private void Write(byte[] ab)
	{
		_stream.Write(ab, 0, ab.Length);
	}

	public COut Push(byte arg)
	{
		_stream.WriteByte(arg);
		return this;
	}
	public COut Push(Int16 arg)
	{
		if(NetEndian.IsBigEndian)
			arg = NetEndian.SwapInt16(arg);
		Write(BitConverter.GetBytes(arg));
		return this;
	}
	public COut Push(Int32 arg)
	{
		if(NetEndian.IsBigEndian)
			arg = NetEndian.SwapInt32(arg);
		Write(BitConverter.GetBytes(arg));
		return this;
	}
	public COut Push(Int64 arg)
	{
		if(NetEndian.IsBigEndian)
			arg = NetEndian.SwapInt64(arg);
		Write(BitConverter.GetBytes(arg));
		return this;
	}
	public COut Push(UInt16 arg)
	{
		if(NetEndian.IsBigEndian)
			arg = NetEndian.SwapUInt16(arg);
		Write(BitConverter.GetBytes(arg));
		return this;
	}
	public COut Push(UInt32 arg)
	{
		if(NetEndian.IsBigEndian)
			arg = NetEndian.SwapUInt32(arg);
		Write(BitConverter.GetBytes(arg));
		return this;
	}
	public COut Push(UInt64 arg)
	{
		if(NetEndian.IsBigEndian)
			arg = NetEndian.SwapUInt64(arg);
		Write(BitConverter.GetBytes(arg));
		return this;
	}
	public COut Push(bool arg)
	{
		_stream.WriteByte((byte)(arg ? 1 : 0));
		return this;
	}
	public COut Push(float arg)
	{
		byte[] ab = BitConverter.GetBytes(arg);
		if(NetEndian.IsBigEndian)
			Array.Reverse(ab);
		Write(ab);
		return this;
	}

	/// <summary>
	/// Raw bytes with no length in front: BaseNet.Send appends a proxy's payload this way.
	/// </summary>
	public COut Push(byte[] arg)
	{
		Write(arg);
		return this;
	}
	/// <summary>
	/// An int32 length, then that many bytes of arg; read back by CIn.Pop(out int, out byte[]).
	/// </summary>
	public COut Push(int iLength, byte[] arg)
	{
		Push(iLength);
		if(arg != null)
			_stream.Write(arg, 0, iLength);
		return this;
	}
	public COut Push(UInt32 iLength, byte[] arg)
	{
		Push(iLength);
		if(arg != null)
			_stream.Write(arg, 0, (int)iLength);
		return this;
	}

	/// <summary>
	/// An int32 byte count, then the text: UTF-8 (the encoder) on little-endian hosts, UTF-16
	/// big-endian on big-endian hosts, as CIn.Pop(out string) reads it.
	/// </summary>
	public COut Push(string arg)
	{
		byte[] ab;
		if(NetEndian.IsBigEndian)
			ab = new UnicodeEncoding(true, true, true).GetBytes(arg);
		else
			ab = _encoder.GetBytes(arg);
		Push(ab.Length);
		Write(ab);
		return this;
	}

	/// <summary>
	/// Writes a placeholder and gives its offset, for a later Replace once the value is known.
	/// </summary>
	public COut Push(int arg, out int iPos)
	{
		iPos = (int)_stream.Position;
		return Push(arg);
	}
	public COut Push(byte arg, out int iPos)
	{
		iPos = (int)_stream.Position;
		return Push(arg);
	}

	/// <summary>
	/// Overwrites at iPos and leaves the write position where it was.
	/// </summary>
	public void Replace(int iPos, byte arg)
	{
		long lPos = _stream.Position;
		_stream.Position = iPos;
		Push(arg);
		_stream.Position = lPos;
	}
	public void Replace(int iPos, int arg)
	{
		long lPos = _stream.Position;
		_stream.Position = iPos;
		Push(arg);
		_stream.Position = lPos;
	}

	/// Add methods

	public void AddByte(byte arg)
	{
		Push(arg);
	}
	public void AddInt(int arg)
	{
		Push(arg);
	}
	public void AddUint64(UInt64 arg)
	{
		Push(arg);
	}
	public void AddBytes(byte[] arg)
	{
		Push(arg);
	}
	/// <summary>
	/// The text in the named encoding followed by one zero byte, with no length in front.
	/// </summary>
	public void AddStringZero(string str, string strEncoding)
	{
		Write(Encoding.GetEncoding(strEncoding).GetBytes(str));
		_stream.WriteByte(0);
	}
}
