/*
 * Holds an unsigned 32-bit id, a satellite-type enum and nine unsigned 32-bit slots, and converts
 * them to and from a byte array. WriteTo and ReadFrom visit the same eleven fields in the same
 * order. Each codec call takes the current offset and returns the position just past what it
 * handled, so one offset runs through the whole record. GetSize must agree with WriteTo, because
 * ToBytes allocates exactly GetSize bytes and then writes from offset 0. SatelliteEntry in this
 * document uses the class only through WriteTo, ReadFrom and GetSize.
 */
using System.Text;

public class SatelliteRecord {
	private uint id;
	/// <summary>
	/// Unlike the other fields, its encoded width is not a fixed count. GetSize asks EnumCodec for
	/// it using the current value, so the record length can depend on what is stored here.
	/// </summary>
	private EnumCodec.TSatelliteType kind;
	private uint slot1;
	private uint slot2;
	private uint slot3;
	private uint slot4;
	private uint slot5;
	private uint slot6;
	private uint slot7;
	private uint slot8;
	private uint slot9;

	// g: used to access the private property
	public uint Id {
		get { return this.id; }
		set { this.id = value; }
	}

		// g: used to access the private property
		public EnumCodec.TSatelliteType Kind {
			get { return this.kind; }
			set { this.kind = value; }
		}

		// g: used to access the private property
		public uint Slot1 {
			get { return this.slot1; }
			set { this.slot1 = value; }
		}

		// g: used to access the private property
		public uint Slot2 {
			get { return this.slot2; }
			set { this.slot2 = value; }
		}

		// g: used to access the private property
		public uint Slot3 {
			get { return this.slot3; }
			set { this.slot3 = value; }
		}

		// g: used to access the private property
		public uint Slot4 {
			get { return this.slot4; }
			set { this.slot4 = value; }
		}

		// g: used to access the private property
		public uint Slot5 {
			get { return this.slot5; }
			set { this.slot5 = value; }
		}

		// g: used to access the private property
		public uint Slot6 {
			get { return this.slot6; }
			set { this.slot6 = value; }
		}

		// g: used to access the private property
		public uint Slot7 {
			get { return this.slot7; }
			set { this.slot7 = value; }
		}

		// g: used to access the private property
		public uint Slot8 {
			get { return this.slot8; }
			set { this.slot8 = value; }
		}

		// g: used to access the private property
		public uint Slot9 {
			get { return this.slot9; }
			set { this.slot9 = value; }
		}

		// Default empty constructor
		public SatelliteRecord() {
		}

		// Constructor that includes all fields
		public SatelliteRecord(uint id, EnumCodec.TSatelliteType kind, uint slot1, uint slot2, uint slot3, uint slot4, uint slot5, uint slot6, uint slot7, uint slot8, uint slot9) {
			// Values are stored as given with no range check, so any uint is accepted for the id
			// and the slots.
			this.id = id;
			this.kind = kind;
			this.slot1 = slot1;
			this.slot2 = slot2;
			this.slot3 = slot3;
			this.slot4 = slot4;
			this.slot5 = slot5;
			this.slot6 = slot6;
			this.slot7 = slot7;
			this.slot8 = slot8;
			this.slot9 = slot9;
		}


	// Functions to serialize and deserialize objects.
	public byte[] ToBytes() {
		// GetSize and WriteTo run back to back with the same Kind, so the write fills the array
		// exactly. That is why the offset WriteTo returns can be ignored here.
		byte[] buffer = new byte[GetSize()];
		WriteTo(buffer, 0);
		return buffer;
	}
	/// <summary>
	/// Writes from offset and returns the offset just past the record. The buffer needs at least
	/// GetSize() bytes free from offset on, and the field order here is the exact layout ReadFrom
	/// expects.
	/// </summary>
	public int WriteTo(byte[] buffer, int offset) {
		offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Id);
			// The enum sits between the id and the slots, so its width shifts the position of
			// every slot that follows.
			offset = EnumCodec.WriteSatelliteType(buffer, offset, this.Kind);
			offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Slot1);
			offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Slot2);
			offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Slot3);
			offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Slot4);
			offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Slot5);
			offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Slot6);
			offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Slot7);
			offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Slot8);
			offset = BigEndianCodec.WriteUInt32(buffer, offset, this.Slot9);
		return offset;
	}
	public static SatelliteRecord FromBytes(byte[] data) {
		return FromBytesAt(data, 0);
	}
	/// <summary>
	/// The offset ReadFrom returns is dropped. A caller that needs to know where the record ends
	/// must call ReadFrom on an instance instead.
	/// </summary>
	public static SatelliteRecord FromBytesAt(byte[] data, int offset) {
		SatelliteRecord result = new SatelliteRecord();
		result.ReadFrom(data, offset);
		return result;
	}
	/// <summary>
	/// Overwrites every field of this instance in place, in the same order WriteTo used. Because
	/// the nine slots share one type, swapping two of these lines would scramble values without any
	/// error.
	/// </summary>
	public int ReadFrom(byte[] buffer, int offset) {
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.id);
		// Kind must be read before the slots, because the codec decides how many bytes it consumes
		// before slot1 begins.
		offset = EnumCodec.ReadSatelliteType(buffer, offset, out this.kind);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.slot1);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.slot2);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.slot3);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.slot4);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.slot5);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.slot6);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.slot7);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.slot8);
		offset = BigEndianCodec.ReadUInt32(buffer, offset, out this.slot9);
		return offset;
	}
	/// <summary>
	/// Sums the fixed fields and the enum width. The id gives 4 and the slots give 9 × 4 = 36, so
	/// 40 bytes plus whatever EnumCodec reports for Kind; a 1-byte Kind, for example, would make
	/// the record 41 bytes.
	/// </summary>
	public int GetSize() {
		int size = 0;
		size += 4;
			size += EnumCodec.SizeOfSatelliteType(this.Kind);
			size += 4;
			size += 4;
			size += 4;
			size += 4;
			size += 4;
			size += 4;
			size += 4;
			size += 4;
			size += 4;
		return size;
	}

	// Simple override so we can echop out the fields.
	public override string ToString() {
		// Builds the text from looked-up fragments, with the same separator fragment between
		// fields. The id and every slot go through one shared format string, while Kind is printed
		// by its enum name.
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(32726);
		text += StringLookup.GetString(23326) + this.Id.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(30067);
		text += this.Kind.ToString();   // enum
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(20161);
		text += StringLookup.GetString(23326) + this.Slot1.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(94975);
		text += StringLookup.GetString(23326) + this.Slot2.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(94947);
		text += StringLookup.GetString(23326) + this.Slot3.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(94952);
		text += StringLookup.GetString(23326) + this.Slot4.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(94938);
		text += StringLookup.GetString(23326) + this.Slot5.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(94926);
		text += StringLookup.GetString(23326) + this.Slot6.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(94900);
		text += StringLookup.GetString(23326) + this.Slot7.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(94886);
		text += StringLookup.GetString(23326) + this.Slot8.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(94892);
		text += StringLookup.GetString(23326) + this.Slot9.ToString(StringLookup.GetString(23549));
		text += StringLookup.GetString(24020);
		return text;
	}
}
