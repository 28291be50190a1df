/*
 * Wraps a message body with a content-type tag and moves it to and from a byte buffer. Serialize
 * writes the tag and then the body. Deserialize reads the tag, picks the body class from it, and
 * then reads the body. GetSize adds the tag size to the body length, so ToBytes can allocate a
 * buffer of that size. The typed getters cast the shared body and return null when it is another
 * class.
 */
using System;
using System.Linq;

public class ContentMessage
{
	private EnumCodec.ContentType _type;
	private IStreamSerializer _value;

	public EnumCodec.ContentType Type
	{
		get { return this._type; }
		set { this._type = value; }
	}

	public IStreamSerializer Body
	{
		get { return this._value; }
		set { this._value = value; }
	}

	/// <summary>
	/// Show and FastShow cast the same field to the same class, so both return the body whenever it
	/// is a ShowInstruction, whatever Type says.
	/// </summary>
	public ShowInstruction Show
	{
		 get { return this._value as ShowInstruction; }
	}

	public ShowInstruction2 DmxShow
	{
		 get { return this._value as ShowInstruction2; }
	}

	public ShowCommand Controller
	{
		 get { return this._value as ShowCommand; }
	}

	public ShowInstruction FastShow
	{
		 get { return this._value as ShowInstruction; }
	}

	public ContentMessage()
	{

	}

	public ContentMessage(EnumCodec.ContentType __type, IStreamSerializer __value)
	{
		this._type = __type;
		this._value = __value;
	}

	/// <summary>
	/// Serialize ContentMessage
	/// </summary>
	public byte[] ToBytes()
	{
		// The array is sized by GetSize and filled by Serialize, and both dereference Body, so
		// Body must be set before calling this.
		byte[] tmp = new byte[this.GetSize()];
		this.Serialize(tmp, 0);
		return tmp;
	}

	/// <summary>
	/// Serialize ContentMessage to buffer
	/// </summary>
	public int Serialize(byte[] buffer, int offset)
	{
		offset = EnumCodec.WriteContentType(buffer, offset, this.Type);
		offset = this.Body.WriteStream(buffer, offset);
		return offset;
	}

	/// <summary>
	/// Deserialize ContentMessage from buffer
	/// </summary>
	public static ContentMessage FromBytes(byte[] buffer)
	{
		return ContentMessage.FromBytesAt(buffer, 0);
	}

	/// <summary>
	/// Deserialize ContentMessage from buffer
	/// </summary>
	public static ContentMessage FromBytesAt(byte[] buffer, int offset)
	{
		var obj = new ContentMessage();
		obj.Deserialize(buffer, offset);
		return obj;
	}

	/// <summary>
	/// Deserialize ContentMessage from buffer
	/// </summary>
	public int Deserialize(byte[] buffer, int offset)
	{
		offset = EnumCodec.ReadContentType(buffer, offset, out this._type);
		// A type tag outside the four cases leaves Body as it was, which is null on an instance
		// from FromBytesAt, and returns the offset just past the tag.
		switch(this.Type)
		{
			case EnumCodec.ContentType.kContentType_Show:
			this.Body = new ShowInstruction();
			offset = this.Body.ReadStream(buffer, offset);
			break;

			case EnumCodec.ContentType.kContentType_DmxShow:
			this.Body = new ShowInstruction2();
			offset = this.Body.ReadStream(buffer, offset);
			break;

			case EnumCodec.ContentType.kContentType_ControllerShow:
			this.Body = new ShowCommand();
			offset = this.Body.ReadStream(buffer, offset);
			break;

			case EnumCodec.ContentType.kContentType_FastShow:
			this.Body = new ShowInstruction();
			offset = this.Body.ReadStream(buffer, offset);
			break;
		}

		return offset;
	}

	/// <summary>
	/// Get the size of ContentMessage
	/// </summary>
	public int GetSize()
	{
		int size = 0;
		size += EnumCodec.ContentTypeSize(this.Type);
		size += this.Body.StreamLength();
		return size;
	}

	public override string ToString()
	{
		string __str = "";
		__str += "{Type:";
		__str += this.Type.ToString();
		__str += ",";
		__str += "Value:";
		__str += this.Body.ToString();
		__str += "}";
		return __str;
	}

}
