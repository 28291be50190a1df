/*
 * Represents a frame made of four parts written back to back: a TripleLookup header, a DualLookup
 * of channels, a Counter of flags and a ShortId trailer. GetSize adds the parts' sizes so
 * Serialize can allocate one array, and WriteTo and ReadFrom pass a running offset through the
 * parts in that same order. Reading relies on the parameterless constructor, because ReadFrom
 * fills the existing part objects instead of creating them.
 */
using System;

public class LightingFrame
{

	private TripleLookup header;

	private DualLookup channels;

	private Counter flags;

	private ShortId trailer;

	public TripleLookup Header
	{
		get
		{
			return header;
		}
		set
		{
			header = value;
		}
	}

	public DualLookup Channels
	{
		get
		{
			return channels;
		}
		set
		{
			channels = value;
		}
	}

	public Counter Flags
	{
		get
		{
			return flags;
		}
		set
		{
			flags = value;
		}
	}

	public ShortId Trailer
	{
		get
		{
			return trailer;
		}
		set
		{
			trailer = value;
		}
	}

	public LightingFrame()
	{
		header = new TripleLookup();
		channels = new DualLookup();
		flags = new Counter();
		trailer = new ShortId();
	}

	/// <summary>
	/// Stores the given parts without checks; every later method calls into all four, so none may
	/// be missing.
	/// </summary>
	public LightingFrame(TripleLookup header, DualLookup channels, Counter flags, ShortId trailer)
	{
		this.header = header;
		this.channels = channels;
		this.flags = flags;
		this.trailer = trailer;
	}

	public byte[] Serialize()
	{
		byte[] array = new byte[GetSize()];
		WriteTo(array, 0);
		return array;
	}

	/// <summary>
	/// The order must match ReadFrom and GetSize, or bytes would be read into the wrong part.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset)
	{
		offset = Header.WriteTo(buffer, offset);
		offset = Channels.WriteTo(buffer, offset);
		offset = Flags.WriteTo(buffer, offset);
		offset = Trailer.WriteTo(buffer, offset);
		return offset;
	}

	public static LightingFrame Deserialize(byte[] buffer)
	{
		return Deserialize(buffer, 0);
	}

	/// <summary>
	/// The offset returned by ReadFrom is dropped here; call ReadFrom directly to learn how many
	/// bytes were consumed.
	/// </summary>
	public static LightingFrame Deserialize(byte[] buffer, int offset)
	{
		LightingFrame frame = new LightingFrame();
		frame.ReadFrom(buffer, offset);
		return frame;
	}

	public int ReadFrom(byte[] buffer, int offset)
	{
		offset = Header.ReadFrom(buffer, offset);
		offset = Channels.ReadFrom(buffer, offset);
		offset = Flags.ReadFrom(buffer, offset);
		offset = Trailer.ReadFrom(buffer, offset);
		return offset;
	}

	/// <summary>
	/// Sums the sizes reported by the four parts, matching exactly what WriteTo writes.
	/// </summary>
	public int GetSize()
	{
		int num = 0;
		num += Header.GetSize();
		num += Channels.GetSize();
		num += Flags.GetSize();
		return num + Trailer.GetSize();
	}

	public override string ToString()
	{
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(92186);
		text += Header.ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(92172);
		text += Channels.ToString();
		text += StringLookup.GetString(23589);
		// Keys 94175 and 19993 are the same ones CctLampState uses before its Counter and ShortId.
		text += StringLookup.GetString(94175);
		text += Flags.ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(19993);
		text += Trailer.ToString();
		return text + StringLookup.GetString(24020);
	}
}
