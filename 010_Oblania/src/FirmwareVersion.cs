/*
 * Holds major, minor and patch as three 16-bit values and moves them as a six-byte payload in that
 * order. ToBytes and FromBytes wrap Serialize and Deserialize around a buffer of SerialLength
 * bytes; another constructor also hands a build byte array to SetBuild.
 */
using System;

public partial class FirmwareVersion : IFrameCodec
{
	// The structure definition (member fields) are listed below.
	private UInt16 m_major;
	private UInt16 m_minor;
	private UInt16 m_patch;

	public UInt16 Major { get { return m_major; } set { m_major = value; } }
	public UInt16 Minor { get { return m_minor; } set { m_minor = value; } }
	public UInt16 Patch { get { return m_patch; } set { m_patch = value; } }

	public FirmwareVersion()
	{
	}

	/// <summary>
	/// The first parameter, replaceme_this_name, becomes the major number.
	/// </summary>
	public FirmwareVersion(
		UInt16 replaceme_this_name,
		UInt16 replaceme_this_minor,
		UInt16 replaceme_this_patch)
	{
		m_major = replaceme_this_name;
		m_minor = replaceme_this_minor;
		m_patch = replaceme_this_patch;
	}

	/// <summary>
	/// A version with its build text (kept as VersionTools keeps a parsed version's build).
	/// </summary>
	public FirmwareVersion(UInt16 major, UInt16 minor, UInt16 patch, byte[] build) : this(major, minor, patch)
	{
		// Runs after the chained constructor has set major, minor and patch; build goes to
		// SetBuild and is not among the six bytes Serialize writes.
		this.SetBuild(build);
	}

	public byte[] ToBytes()
	{
		byte[] arrayout = new byte[SerialLength()];
		Serialize(arrayout, 0);
		return arrayout;
	}

	/// <summary>
	/// Each write starts at the offset PrimitiveCodec returned from the previous one, so the three
	/// values sit at consecutive two-byte positions; returns offset + 6.
	/// </summary>
	public int Serialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.WriteUInt16(buf, offset, this.m_major);
		offset = PrimitiveCodec.WriteUInt16(buf, offset, this.m_minor);
		offset = PrimitiveCodec.WriteUInt16(buf, offset, this.m_patch);
		return offset;
	}

	public static FirmwareVersion FromBytes(byte[] arrayin)
	{
		return FromBytesAt(arrayin, 0);
	}

	public static FirmwareVersion FromBytesAt(byte[] buf, int offset)
	{
		FirmwareVersion ret = new FirmwareVersion();
		ret.Deserialize(buf, offset);
		return ret;
	}

	/// <summary>
	/// Reads the fields back in the same order as Serialize; any other order would swap the
	/// numbers.
	/// </summary>
	public int Deserialize(byte[] buf, int offset)
	{
		offset = PrimitiveCodec.ReadUInt16(buf, offset, out this.m_major);
		offset = PrimitiveCodec.ReadUInt16(buf, offset, out this.m_minor);
		offset = PrimitiveCodec.ReadUInt16(buf, offset, out this.m_patch);
		return offset;
	}

	public int SerialLength()
	{
		int size = 0;
		size += sizeof( UInt16 );
		size += sizeof( UInt16 );
		size += sizeof( UInt16 );
		return size;
	}


	public override string ToString()
	{
		string buf = "{";
		buf += string.Format("{0}: {1}", "major", "0x" + m_major.ToString("x4"));
		buf += ", ";
		buf += string.Format("{0}: {1}", "minor", "0x" + m_minor.ToString("x4"));
		buf += ", ";
		buf += string.Format("{0}: {1}", "patch", "0x" + m_patch.ToString("x4"));
		buf += "}\n";
		return buf;
	}
} // end of class
