/*
 * Defines record types that each convert to and from a flat byte array, and every class follows
 * the same pattern. serialLength adds up the byte size of each field. ToBytes allocates a buffer
 * of exactly that size and calls serialize at offset 0. serialize and deserialize pass an offset
 * through each field in declaration order and return the offset just past the last byte handled.
 * FromBytes and FromBytesAt create a default instance and fill it with deserialize. Integers go
 * through BigEndianCodec, enums through EnumCodec and nested records through their own write and
 * read methods, while ToString builds a text dump from StringLookup fragments.
 */
using System;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Text;

        /// <summary>
        /// Tagged union: the kind value decides which of three concrete classes the body is, and
        /// the body is stored only as an IColumnSerializer. On the wire the kind comes first and
        /// the body follows.
        /// </summary>
        public class Message2 : IRecordSerializer {

            /// <summary>
            /// Keep the kind consistent with the runtime type of the body. serialize writes both as
            /// they stand, and deserialize uses the kind alone to choose which body class to
            /// rebuild.
            /// </summary>
            private EnumCodec.MessageType __kind;

            /// <summary>
            /// Null after the parameterless constructor; serialize and serialLength call methods on
            /// it, so it must be assigned first, either by the setter, the two-argument constructor
            /// or deserialize.
            /// </summary>
            private IColumnSerializer __body;
            public EnumCodec.MessageType Kind
            {
                get { return __kind; }
                set { __kind = value; }
            }
            public IColumnSerializer Body
            {
                get { return __body; }
                set { __body = value; }
            }
            // Type accessors for the unicast body
            public InterfaceDescriptor AsUnicast {
                // The as cast yields null whenever the body is some other class, for example when
                // Kind is Broadcast, so callers must check for null.
                get { return __body as  InterfaceDescriptor; }
            }
            // Type accessors for the groupcast body
            public DualWordPayload AsGroupcast {
                get { return __body as  DualWordPayload; }
            }
            // Type accessors for the broadcast body
            public WordPayload AsBroadcast {
                get { return __body as  WordPayload; }
            }


            /// <summary>
            /// Leaves the kind at its default and the body null; FromBytesAt relies on deserialize
            /// to assign both.
            /// </summary>
            public Message2 () {
            }
            public Message2  (
                EnumCodec.MessageType kind,
                IColumnSerializer body
              )
            {
            this.__kind = kind;
            this.__body = body;
            }
            // Return serialized Message2  in byte array

            public byte [] ToBytes () {
                // The buffer is sized by serialLength, so serialize must write exactly that many
                // bytes; the two methods have to stay in step.
                byte[] result = new byte [serialLength()];
                this.serialize (result, 0);
                return result;
            }
            // serialize the Message2 into a byte array

            public int serialize(byte[] _cgen_dest, int _cgen_offset)
            
            {
                // The kind is written before the body because deserialize needs it first to decide
                // which body class to create.
                _cgen_offset = EnumCodec.WriteMessageType(_cgen_dest, _cgen_offset, __kind);
                _cgen_offset = __body.WriteColumn(_cgen_dest, _cgen_offset);
                return _cgen_offset;
            }

            // Deserialize the Message2 from byte array

            public static Message2 FromBytes (byte[] data) {
                return FromBytesAt(data, 0);
            }
            // Deserialize the Message2  from byte array at given offset

            public static Message2 FromBytesAt(byte[] data, int offset) {
                Message2 result = new Message2 ();
                result.deserialize(data, offset);
                return result;
            }
            // Deserialize the Message2 from byte array

            public int deserialize(byte[] _cgen_src, int _cgen_offset)
            
            {
                // The out argument stores the decoded kind straight into the field, which the
                // switch below then reads.
                _cgen_offset = EnumCodec.ReadMessageType(_cgen_src, _cgen_offset, out this.__kind);
                // If the kind matches none of the three cases, the body is left as it was (null
                // for an instance from FromBytesAt), no body bytes are consumed, and the returned
                // offset points just past the kind.
                switch (this.__kind) {
                case EnumCodec.MessageType.kMessageType_Unicast:
                // Each case allocates a fresh body object and replaces any previous one, so
                // deserializing into a reused instance never mixes old body state with new.
                __body = new InterfaceDescriptor();
                    _cgen_offset = __body.ReadColumn(_cgen_src, _cgen_offset);
                    break;
                case EnumCodec.MessageType.kMessageType_Groupcast:
                __body = new DualWordPayload();
                    _cgen_offset = __body.ReadColumn(_cgen_src, _cgen_offset);
                    break;
                case EnumCodec.MessageType.kMessageType_Broadcast:
                __body = new WordPayload();
                    _cgen_offset = __body.ReadColumn(_cgen_src, _cgen_offset);
                    break;
                }
                return _cgen_offset;
            }

            // The number of octets for serialization of Message2 

            public int serialLength () {
                int result = 0;

                // The kind's size comes from EnumCodec for the given value rather than from a
                // constant.
                result += EnumCodec.GetMessageTypeSize(__kind);
                result += __body.ColumnLength();
                return result;
            }
            public override string ToString () {
                // Each value is rendered with its own ToString, and the pieces are joined by
                // lookup fragments; a null body would throw here.
                String result = StringLookup.GetString(23614);
                result += StringLookup.GetString(21829);
                result += Kind.ToString();
                result += StringLookup.GetString(23589);
                result += StringLookup.GetString(21812);
                result += Body.ToString();
                result += StringLookup.GetString(24020);
                return result;
            }
        }
        // End of class Message2


        public class PayloadFrame : IRecordSerializer {
            /// <summary>
            /// Fixed-size record: two single bytes followed by exactly Length data bytes, giving 1
            /// + 1 + 55 = 57 bytes regardless of field values.
            /// </summary>
            public const uint Length = 55;
            private Byte __first;

            private Byte __second;

            /// <summary>
            /// Must hold at least Length elements. serialize reads indices 0 to 54 and deserialize
            /// writes into them in place, so a shorter array throws IndexOutOfRangeException, and
            /// any elements past index 54 are ignored.
            /// </summary>
            private Byte [] __data;
            public Byte First
            {
                get { return __first; }
                set { __first = value; }
            }
            public Byte Second
            {
                get { return __second; }
                set { __second = value; }
            }
            public Byte [] Data
            {
                get { return __data; }
                set { __data = value; }
            }

            
            public PayloadFrame () {
              // Allocates exactly Length bytes so that deserialize can fill the array element by
              // element.
              __data = new Byte [ 55 ];
            }
            /// <summary>
            /// Stores the given array reference as is, with no length check; later changes through
            /// that reference show up in this object.
            /// </summary>
            public PayloadFrame  (
                Byte first,
                Byte second,
                Byte[] data
              )
            {
            this.__first = first;
            this.__second = second;
            this.__data = data;
            }

            // Return serialized PayloadFrame  in byte array

            public byte [] ToBytes () {
                // Always a 57-byte buffer, since serialLength does not depend on the field values.
                byte[] result = new byte [serialLength()];
                this.serialize (result, 0);
                return result;
            }
            // serialize the PayloadFrame into a byte array

            public int serialize(byte[] _cgen_dest, int _cgen_offset)
            
            {
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, __first);
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, __second);
                // The loop count is the constant Length, not the array's own length, so the output
                // size never follows the array.
                for ( uint _cgen_var_0 = 0; _cgen_var_0 < Length; _cgen_var_0++ ) {
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset,  __data[ (int) _cgen_var_0 ]);
                }
                return _cgen_offset;
            }

            // Deserialize the PayloadFrame from byte array

            public static PayloadFrame FromBytes (byte[] data) {
                return FromBytesAt(data, 0);
            }
            // Deserialize the PayloadFrame  from byte array at given offset

            public static PayloadFrame FromBytesAt(byte[] data, int offset) {
                PayloadFrame result = new PayloadFrame ();
                result.deserialize(data, offset);
                return result;
            }
            // Deserialize the PayloadFrame from byte array

            public int deserialize(byte[] _cgen_src, int _cgen_offset)
            
            {
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.__first);
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.__second);
                for ( uint _cgen_var_0 = 0; _cgen_var_0 < Length; _cgen_var_0++ ) {
                // Each out argument targets an array element directly, so the bytes land in the
                // array allocated by the constructor.
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.__data[ (int) _cgen_var_0 ]);
                }
                return _cgen_offset;
            }

            // The number of octets for serialization of PayloadFrame 

            public int serialLength () {
                // Sums to 57: one byte for each of the two leading fields plus 55 data bytes. The
                // literal 55 has to match Length and the loop bounds in serialize and deserialize.
                int result = 0;

                result++;
                result++;
                result += 55;
                return result;
            }
            public override string ToString () {
                // Each byte is formatted with the same format fragment. In the data list the
                // prefix starts as an opening fragment and is then replaced by the field
                // separator, so separators appear only between elements.
                String result = StringLookup.GetString(23614);
                result += StringLookup.GetString(22008);
                result += StringLookup.GetString(23326) + First.ToString(StringLookup.GetString(23495));
                result += StringLookup.GetString(23589);
                result += StringLookup.GetString(21992);
                result += StringLookup.GetString(23326) + Second.ToString(StringLookup.GetString(23495));
                result += StringLookup.GetString(23589);
                result += StringLookup.GetString(21976);
                String __prefix = StringLookup.GetString(23497);
                for ( uint _cgen_var_0 = 0; _cgen_var_0 < Length; _cgen_var_0++ ) {
                result += __prefix;
                result += StringLookup.GetString(23326) + Data [ _cgen_var_0 ] .ToString( StringLookup.GetString(23495));
                __prefix = StringLookup.GetString(23589);
                }
                result += StringLookup.GetString(23479);
                result += StringLookup.GetString(24020);
                return result;
            }
        }
        // End of class PayloadFrame


        public class ShortPayloadFrame : IRecordSerializer {
            /// <summary>
            /// Same layout and methods as PayloadFrame with a shorter data block: 1 + 1 + 45 = 47
            /// bytes.
            /// </summary>
            public const uint Length = 45;
            private Byte __first;

            private Byte __second;

            /// <summary>
            /// Needs at least 45 elements for serialize and deserialize to index without throwing;
            /// any elements past index 44 are ignored.
            /// </summary>
            private Byte [] __data;
            public Byte First
            {
                get { return __first; }
                set { __first = value; }
            }
            public Byte Second
            {
                get { return __second; }
                set { __second = value; }
            }
            public Byte [] Data
            {
                get { return __data; }
                set { __data = value; }
            }

            
            public ShortPayloadFrame () {
              // Pre-sized to Length so that deserialize can write each element in place.
              __data = new Byte [ 45 ];
            }
            /// <summary>
            /// The data array is stored by reference with no length check.
            /// </summary>
            public ShortPayloadFrame  (
                Byte first,
                Byte second,
                Byte[] data
              )
            {
            this.__first = first;
            this.__second = second;
            this.__data = data;
            }

            // Return serialized ShortPayloadFrame  in byte array

            public byte [] ToBytes () {
                byte[] result = new byte [serialLength()];
                this.serialize (result, 0);
                return result;
            }
            // serialize the ShortPayloadFrame into a byte array

            public int serialize(byte[] _cgen_dest, int _cgen_offset)
            
            {
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, __first);
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, __second);
                // The loop runs exactly Length (45) times whatever the array length, matching the
                // 45 counted in serialLength.
                for ( uint _cgen_var_0 = 0; _cgen_var_0 < Length; _cgen_var_0++ ) {
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset,  __data[ (int) _cgen_var_0 ]);
                }
                return _cgen_offset;
            }

            // Deserialize the ShortPayloadFrame from byte array

            public static ShortPayloadFrame FromBytes (byte[] data) {
                return FromBytesAt(data, 0);
            }
            // Deserialize the ShortPayloadFrame  from byte array at given offset

            public static ShortPayloadFrame FromBytesAt(byte[] data, int offset) {
                ShortPayloadFrame result = new ShortPayloadFrame ();
                result.deserialize(data, offset);
                return result;
            }
            // Deserialize the ShortPayloadFrame from byte array

            public int deserialize(byte[] _cgen_src, int _cgen_offset)
            
            {
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.__first);
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.__second);
                for ( uint _cgen_var_0 = 0; _cgen_var_0 < Length; _cgen_var_0++ ) {
                // Bytes are written directly into the existing array elements through out.
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.__data[ (int) _cgen_var_0 ]);
                }
                return _cgen_offset;
            }

            // The number of octets for serialization of ShortPayloadFrame 

            public int serialLength () {
                // Adds to 47: two single bytes plus 45 data bytes; the literal must stay equal to
                // Length.
                int result = 0;

                result++;
                result++;
                result += 45;
                return result;
            }
            public override string ToString () {
                String result = StringLookup.GetString(23614);
                result += StringLookup.GetString(22008);
                result += StringLookup.GetString(23326) + First.ToString(StringLookup.GetString(23495));
                result += StringLookup.GetString(23589);
                result += StringLookup.GetString(21992);
                result += StringLookup.GetString(23326) + Second.ToString(StringLookup.GetString(23495));
                result += StringLookup.GetString(23589);
                result += StringLookup.GetString(21976);
                // Same list formatting as PayloadFrame: the opening fragment comes before the
                // first byte, and separators go between the later ones.
                String __prefix = StringLookup.GetString(23497);
                for ( uint _cgen_var_0 = 0; _cgen_var_0 < Length; _cgen_var_0++ ) {
                result += __prefix;
                result += StringLookup.GetString(23326) + Data [ _cgen_var_0 ] .ToString( StringLookup.GetString(23495));
                __prefix = StringLookup.GetString(23589);
                }
                result += StringLookup.GetString(23479);
                result += StringLookup.GetString(24020);
                return result;
            }
        }
        // End of class ShortPayloadFrame


        public class CompositePacket : IRecordSerializer {

            /// <summary>
            /// Two nested records laid end to end, the head first and then the tail, with no
            /// framing or length of its own; the head's ReadFrom has to consume exactly what its
            /// WriteTo produced so that the tail starts at the right offset.
            /// </summary>
            private DmxChannelSettings __head;

            private ChannelMap2 __tail;
            public DmxChannelSettings Head
            {
                get { return __head; }
                set { __head = value; }
            }
            public ChannelMap2 Tail
            {
                get { return __tail; }
                set { __tail = value; }
            }

            
            /// <summary>
            /// Both parts are created up front because deserialize fills them in place through
            /// ReadFrom instead of replacing them.
            /// </summary>
            public CompositePacket () {
              __head = new DmxChannelSettings();
              __tail = new ChannelMap2();
            }
            /// <summary>
            /// Stores the given references; passing null makes serialize, deserialize and
            /// serialLength throw.
            /// </summary>
            public CompositePacket  (
                DmxChannelSettings head,
                ChannelMap2 tail
              )
            {
            this.__head = head;
            this.__tail = tail;
            }
            // Return serialized CompositePacket  in byte array

            public byte [] ToBytes () {
                byte[] result = new byte [serialLength()];
                this.serialize (result, 0);
                return result;
            }
            // serialize the CompositePacket into a byte array

            public int serialize(byte[] _cgen_dest, int _cgen_offset)
            
            {
                // The tail is written at the offset the head's WriteTo returns, and deserialize
                // must keep the same order.
                _cgen_offset = __head.WriteTo(_cgen_dest, _cgen_offset);
                _cgen_offset = __tail.WriteTo(_cgen_dest, _cgen_offset);
                return _cgen_offset;
            }

            // Deserialize the CompositePacket from byte array

            public static CompositePacket FromBytes (byte[] data) {
                return FromBytesAt(data, 0);
            }
            // Deserialize the CompositePacket  from byte array at given offset

            public static CompositePacket FromBytesAt(byte[] data, int offset) {
                CompositePacket result = new CompositePacket ();
                result.deserialize(data, offset);
                return result;
            }
            // Deserialize the CompositePacket from byte array

            public int deserialize(byte[] _cgen_src, int _cgen_offset)
            
            {
                // Reads into the existing head and tail objects, so they must not be null.
                _cgen_offset = __head.ReadFrom(_cgen_src, _cgen_offset);
                _cgen_offset = __tail.ReadFrom(_cgen_src, _cgen_offset);
                return _cgen_offset;
            }

            // The number of octets for serialization of CompositePacket 

            public int serialLength () {
                int result = 0;

                // The size is just the sum of the two nested sizes; nothing is added between them.
                result += __head.GetSize();
                result += __tail.GetSize();
                return result;
            }
            public override string ToString () {
                String result = StringLookup.GetString(23614);
                result += StringLookup.GetString(21965);
                result += Head.ToString();
                result += StringLookup.GetString(23589);
                result += StringLookup.GetString(21939);
                result += Tail.ToString();
                result += StringLookup.GetString(24020);
                return result;
            }
        }
        // End of class CompositePacket


        public class TaggedPayload : IRecordSerializer {

            /// <summary>
            /// One tag byte followed by a nested Message, with serialized length 1 plus the
            /// Message's length.
            /// </summary>
            private Byte __tag;

            private Message __payload;
            public Byte Tag
            {
                get { return __tag; }
                set { __tag = value; }
            }
            public Message Payload
            {
                get { return __payload; }
                set { __payload = value; }
            }

            
            public TaggedPayload () {
              // The default constructor creates a Message so that deserialize can fill it in place
              // after reading the tag; the tag byte keeps its default.
              __payload = new Message();
            }
            public TaggedPayload  (
                Byte tag,
                Message payload
              )
            {
            this.__tag = tag;
            this.__payload = payload;
            }
            // Return serialized TaggedPayload  in byte array

            public byte [] ToBytes () {
                byte[] result = new byte [serialLength()];
                this.serialize (result, 0);
                return result;
            }
            // serialize the TaggedPayload into a byte array

            public int serialize(byte[] _cgen_dest, int _cgen_offset)
            
            {
                // The tag is written first, and the payload goes at the offset right after it.
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, __tag);
                _cgen_offset = __payload.serialize(_cgen_dest, _cgen_offset);
                return _cgen_offset;
            }

            // Deserialize the TaggedPayload from byte array

            public static TaggedPayload FromBytes (byte[] data) {
                return FromBytesAt(data, 0);
            }
            // Deserialize the TaggedPayload  from byte array at given offset

            public static TaggedPayload FromBytesAt(byte[] data, int offset) {
                TaggedPayload result = new TaggedPayload ();
                result.deserialize(data, offset);
                return result;
            }
            // Deserialize the TaggedPayload from byte array

            public int deserialize(byte[] _cgen_src, int _cgen_offset)
            
            {
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.__tag);
                // The payload's own deserialize reads everything after the tag byte and sets the
                // final offset.
                _cgen_offset = __payload.deserialize(_cgen_src, _cgen_offset);
                return _cgen_offset;
            }

            // The number of octets for serialization of TaggedPayload 

            public int serialLength () {
                int result = 0;

                // Counts the single tag byte.
                result++;
                result += __payload.serialLength();
                return result;
            }
            public override string ToString () {
                String result = StringLookup.GetString(23614);
                result += StringLookup.GetString(21944);
                result += StringLookup.GetString(23326) + Tag.ToString(StringLookup.GetString(23495));
                result += StringLookup.GetString(23589);
                result += StringLookup.GetString(21920);
                result += Payload.ToString();
                result += StringLookup.GetString(24020);
                return result;
            }
        }
        // End of class TaggedPayload


        public class CodeMessage : IRecordSerializer {

            /// <summary>
            /// Holds only a 16-bit code, so it always serializes to 2 bytes.
            /// </summary>
            private UInt16 __code;
            public UInt16 Code
            {
                get { return __code; }
                set { __code = value; }
            }

            
            public CodeMessage () {
            }
            public CodeMessage  (
                UInt16 code
              )
            {
            this.__code = code;
            }
            // Return serialized CodeMessage  in byte array

            public byte [] ToBytes () {
                byte[] result = new byte [serialLength()];
                this.serialize (result, 0);
                return result;
            }
            // serialize the CodeMessage into a byte array

            public int serialize(byte[] _cgen_dest, int _cgen_offset)
            
            {
                // The returned offset is the input offset plus 2.
                _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, __code);
                return _cgen_offset;
            }

            // Deserialize the CodeMessage from byte array

            public static CodeMessage FromBytes (byte[] data) {
                return FromBytesAt(data, 0);
            }
            // Deserialize the CodeMessage  from byte array at given offset

            public static CodeMessage FromBytesAt(byte[] data, int offset) {
                CodeMessage result = new CodeMessage ();
                result.deserialize(data, offset);
                return result;
            }
            // Deserialize the CodeMessage from byte array

            public int deserialize(byte[] _cgen_src, int _cgen_offset)
            
            {
                _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.__code);
                return _cgen_offset;
            }

            // The number of octets for serialization of CodeMessage 

            public int serialLength () {
                int result = 0;

                // A UInt16 always takes 2 bytes, whatever its value.
                result += 2;
                return result;
            }
            public override string ToString () {
                String result = StringLookup.GetString(23614);
                result += StringLookup.GetString(21918);
                // The code uses a different format fragment from the one used for byte fields
                // elsewhere in this file; the same fragment appears for the other UInt16 fields
                // below.
                result += StringLookup.GetString(23326) + Code.ToString(StringLookup.GetString(23325));
                result += StringLookup.GetString(24020);
                return result;
            }
        }
        // End of class CodeMessage


        public class ContentHeader : IRecordSerializer {

            /// <summary>
            /// Header layout: a nested sender record, then a content-type enum, then a 16-bit
            /// length. Nothing in this class checks the length against any data.
            /// </summary>
            private TaggedPayload2 __sender;

            private EnumCodec.ContentType __contentType;

            private UInt16 __length;
            public TaggedPayload2 Sender
            {
                get { return __sender; }
                set { __sender = value; }
            }
            public EnumCodec.ContentType ContentType
            {
                get { return __contentType; }
                set { __contentType = value; }
            }
            public UInt16 Length
            {
                get { return __length; }
                set { __length = value; }
            }

            
            public ContentHeader () {
              // The sender is created up front so that deserialize can fill it through ReadFrom.
              __sender = new TaggedPayload2();
            }
            public ContentHeader  (
                TaggedPayload2 sender,
                EnumCodec.ContentType contentType,
                UInt16 length
              )
            {
            this.__sender = sender;
            this.__contentType = contentType;
            this.__length = length;
            }

            // Return serialized ContentHeader  in byte array

            public byte [] ToBytes () {
                byte[] result = new byte [serialLength()];
                this.serialize (result, 0);
                return result;
            }
            // serialize the ContentHeader into a byte array

            public int serialize(byte[] _cgen_dest, int _cgen_offset)
            
            {
                // The order here is sender, content type, length, and deserialize reads in the
                // same order.
                _cgen_offset = __sender.SerializeTo(_cgen_dest, _cgen_offset);
                _cgen_offset = EnumCodec.WriteContentType(_cgen_dest, _cgen_offset, __contentType);
                _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, __length);
                return _cgen_offset;
            }

            // Deserialize the ContentHeader from byte array

            public static ContentHeader FromBytes (byte[] data) {
                return FromBytesAt(data, 0);
            }
            // Deserialize the ContentHeader  from byte array at given offset

            public static ContentHeader FromBytesAt(byte[] data, int offset) {
                ContentHeader result = new ContentHeader ();
                result.deserialize(data, offset);
                return result;
            }
            // Deserialize the ContentHeader from byte array

            public int deserialize(byte[] _cgen_src, int _cgen_offset)
            
            {
                _cgen_offset = __sender.ReadFrom(_cgen_src, _cgen_offset);
                _cgen_offset = EnumCodec.ReadContentType(_cgen_src, _cgen_offset, out this.__contentType);
                _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.__length);
                return _cgen_offset;
            }

            // The number of octets for serialization of ContentHeader 

            public int serialLength () {
                int result = 0;

                // The sender's size comes from the nested record, so the header size changes with
                // it.
                result += __sender.GetSerializedSize();
                // The enum's size is asked of EnumCodec for the current value and may vary with
                // it.
                result += EnumCodec.ContentTypeSize(__contentType);
                // 2 bytes for the UInt16 length.
                result += 2;
                return result;
            }
            public override string ToString () {
                String result = StringLookup.GetString(23614);
                result += StringLookup.GetString(21903);
                result += Sender.ToString();
                result += StringLookup.GetString(23589);
                result += StringLookup.GetString(22132);
                result += ContentType.ToString();
                result += StringLookup.GetString(23589);
                result += StringLookup.GetString(22143);
                result += StringLookup.GetString(23326) + Length.ToString(StringLookup.GetString(23325));
                result += StringLookup.GetString(24020);
                return result;
            }
        }
        // End of class ContentHeader


        public class ContentPacket : IRecordSerializer {
            /// <summary>
            /// Caps how many body bytes are written, read, counted and printed, whatever the Length
            /// field says.
            /// </summary>
            public const uint MaxBodyLength = 64;
            private TaggedPayload2 __sender;

            private UInt16 __id;

            /// <summary>
            /// Written as is even when it exceeds MaxBodyLength, so the wire value can be larger
            /// than the number of body bytes that follow. Example: a Length of 100 is written as
            /// 100, followed by only 64 body bytes.
            /// </summary>
            private UInt16 __length;

            /// <summary>
            /// Must have at least min(Length, 64) elements for serialize and deserialize to index
            /// without throwing.
            /// </summary>
            private Byte [] __body;
            public TaggedPayload2 Sender
            {
                get { return __sender; }
                set { __sender = value; }
            }
            public UInt16 Id
            {
                get { return __id; }
                set { __id = value; }
            }
            public UInt16 Length
            {
                get { return __length; }
                set { __length = value; }
            }
            public Byte [] Body
            {
                get { return __body; }
                set { __body = value; }
            }

            
            public ContentPacket () {
              __sender = new TaggedPayload2();
              // Allocates the full 64-byte maximum so that any length read by deserialize fits
              // without resizing.
              __body = new Byte [ 64 ];
            }
            /// <summary>
            /// Stores the given values and array reference with no check that the array covers
            /// Length.
            /// </summary>
            public ContentPacket  (
                TaggedPayload2 sender,
                UInt16 id,
                UInt16 length,
                Byte[] body
              )
            {
            this.__sender = sender;
            this.__id = id;
            this.__length = length;
            this.__body = body;
            }

            // Return serialized ContentPacket  in byte array

            public byte [] ToBytes () {
                byte[] result = new byte [serialLength()];
                this.serialize (result, 0);
                return result;
            }
            // serialize the ContentPacket into a byte array

            public int serialize(byte[] _cgen_dest, int _cgen_offset)
            
            {
                // Wire order: sender, id, length, then the body bytes; deserialize reads in the
                // same order.
                _cgen_offset = __sender.SerializeTo(_cgen_dest, _cgen_offset);
                _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, __id);
                _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, __length);
                // Runs min(Length, 64) times. A Length of 10 writes body[0] to body[9], a Length
                // of 0 writes no body bytes, and a Length of 300 writes 64.
                for ( uint _cgen_var_0 = 0; _cgen_var_0 < __length && _cgen_var_0 < MaxBodyLength; _cgen_var_0++ ) {
                _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset,  __body[ (int) _cgen_var_0 ]);
                }
                return _cgen_offset;
            }

            // Deserialize the ContentPacket from byte array

            public static ContentPacket FromBytes (byte[] data) {
                return FromBytesAt(data, 0);
            }
            // Deserialize the ContentPacket  from byte array at given offset

            public static ContentPacket FromBytesAt(byte[] data, int offset) {
                ContentPacket result = new ContentPacket ();
                result.deserialize(data, offset);
                return result;
            }
            // Deserialize the ContentPacket from byte array

            public int deserialize(byte[] _cgen_src, int _cgen_offset)
            
            {
                _cgen_offset = __sender.ReadFrom(_cgen_src, _cgen_offset);
                _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.__id);
                _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.__length);
                // Uses the Length just read, capped at 64, to decide how many bytes to take. For
                // an instance created by FromBytesAt, array entries past that count stay zero
                // because a new byte array is zero-filled.
                for ( uint _cgen_var_0 = 0; _cgen_var_0 < __length && _cgen_var_0 < MaxBodyLength; _cgen_var_0++ ) {
                _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.__body[ (int) _cgen_var_0 ]);
                }
                return _cgen_offset;
            }

            // The number of octets for serialization of ContentPacket 

            public int serialLength () {
                // The total is the sender size plus 2 for the id, 2 for the length and min(Length,
                // 64) body bytes. Example: a Length of 100 gives the sender size + 68.
                int result = 0;

                result += __sender.GetSerializedSize();
                result += 2;
                result += 2;
                // The cap is applied here too, so ToBytes allocates exactly what serialize writes.
                result += (int) Math.Min(__length, MaxBodyLength);
                return result;
            }
            public override string ToString () {
                String result = StringLookup.GetString(23614);
                result += StringLookup.GetString(21903);
                result += Sender.ToString();
                result += StringLookup.GetString(23589);
                result += StringLookup.GetString(22116);
                result += StringLookup.GetString(23326) + Id.ToString(StringLookup.GetString(23325));
                result += StringLookup.GetString(23589);
                result += StringLookup.GetString(22121);
                result += StringLookup.GetString(23326) + Length.ToString(StringLookup.GetString(23325));
                result += StringLookup.GetString(23589);
                result += StringLookup.GetString(22109);
                String __prefix = StringLookup.GetString(23497);
                // The same min(Length, 64) bound as serialize, so only the bytes that would go on
                // the wire are listed.
                for ( uint _cgen_var_0 = 0; _cgen_var_0 < Length && _cgen_var_0 < MaxBodyLength; _cgen_var_0++ ) {
                result += __prefix;
                result += StringLookup.GetString(23326) + Body [ _cgen_var_0 ] .ToString( StringLookup.GetString(23495));
                __prefix = StringLookup.GetString(23589);
                }
                result += StringLookup.GetString(23479);
                result += StringLookup.GetString(24020);
                return result;
            }
        }
        // End of class ContentPacket
