/*
 * Encodes and decodes an API request record as a flat byte layout and formats it as hex text. The
 * layout is an 8-byte request id, then three byte strings (url, username, password), each prefixed
 * by a one-byte length, then the method enum, a 4-byte body length, a one-byte compressed flag and
 * a 4-byte uncompressed length. SerialLength sizes the record, ToBytes allocates exactly that and
 * calls Serialize, and FromBytesAt builds a default instance and fills it with Deserialize.
 * Serialize, Deserialize and SerialLength walk the fields in the same order, so a change to one of
 * them must be mirrored in the other two.
 */
using System;

namespace Oblania.Types;

public class ApiRequest : IFieldCodec {
    public const uint RequestIdLength = 8;
    public const uint UrlMaxLength = 255;
    public const uint UsernameMaxLength = 255;
    public const uint PasswordMaxLength = 255;
    private byte[] requestId;
    /// <summary>
    /// Number of url bytes that go on the wire; as a byte it is at most 255, and it may be smaller
    /// than the url array.
    /// </summary>
    private byte urlLength;
    private byte[] url;
    private byte usernameLength;
    private byte[] username;
    private byte passwordLength;
    private byte[] password;
    private EnumCodec.APIMethod method;
    private uint bodyLength;
    private byte bodyIsCompressed;
    private uint bodyUncompressedLength;
    public byte[] RequestId  {
        get {
            return requestId;
        }
        set {
            requestId = value;
        }
    }
    public byte UrlLength  {
        get {
            return urlLength;
        }
        set {
            urlLength = value;
        }
    }
    public byte[] Url  {
        get {
            return url;
        }
        set {
            url = value;
        }
    }
    public byte UsernameLength  {
        get {
            return usernameLength;
        }
        set {
            usernameLength = value;
        }
    }
    public byte[] Username  {
        get {
            return username;
        }
        set {
            username = value;
        }
    }
    public byte PasswordLength  {
        get {
            return passwordLength;
        }
        set {
            passwordLength = value;
        }
    }
    public byte[] Password  {
        get {
            return password;
        }
        set {
            password = value;
        }
    }
    public EnumCodec.APIMethod Method  {
        get {
            return method;
        }
        set {
            method = value;
        }
    }
    public uint BodyLength  {
        get {
            return bodyLength;
        }
        set {
            bodyLength = value;
        }
    }
    public byte BodyIsCompressed  {
        get {
            return bodyIsCompressed;
        }
        set {
            bodyIsCompressed = value;
        }
    }
    public uint BodyUncompressedLength  {
        get {
            return bodyUncompressedLength;
        }
        set {
            bodyUncompressedLength = value;
        }
    }
    /// <summary>
    /// Sizes every array to its maximum so that Deserialize, which writes into the arrays in place,
    /// has room for any length byte up to 255.
    /// </summary>
    public ApiRequest() {
        requestId = new byte[8];
        url = new byte[255];
        username = new byte[255];
        password = new byte[255];
    }
    /// <summary>
    /// Keeps the arrays as given, without copying or checking them; Serialize later reads
    /// RequestId[0..7] and the first UrlLength, UsernameLength and PasswordLength bytes of the
    /// others, so each array must be at least that long.
    /// </summary>
    public ApiRequest(byte[] requestId, byte urlLength, byte[] url, byte usernameLength, byte[] username, byte passwordLength, byte[] password, EnumCodec.APIMethod method, uint bodyLength, byte bodyIsCompressed, uint bodyUncompressedLength) {
        this.requestId = requestId;
        this.urlLength = urlLength;
        this.url = url;
        this.usernameLength = usernameLength;
        this.username = username;
        this.passwordLength = passwordLength;
        this.password = password;
        this.method = method;
        this.bodyLength = bodyLength;
        this.bodyIsCompressed = bodyIsCompressed;
        this.bodyUncompressedLength = bodyUncompressedLength;
    }
    public byte[] ToBytes() {
        byte[] bytes = new byte[SerialLength()];
        Serialize(bytes, 0);
        return bytes;
    }
    /// <summary>
    /// Returns the offset just past the last byte written, so a caller can keep writing further
    /// fields after this record.
    /// </summary>
    public int Serialize(byte[] buffer, int offset) {
        for (int i = 0; i < 8; i++) {
            offset = PrimitiveCodec.WriteByte(buffer, offset, RequestId[i]);
        }
        offset = PrimitiveCodec.WriteByte(buffer, offset, UrlLength);
        // Only the first UrlLength bytes of the array go out; for a length of 0 just the length
        // byte is written. The i < 255 bound never ends the loop early, because a byte cannot
        // exceed 255.
        for (int i = 0; i < UrlLength && i < 255; i++) {
            offset = PrimitiveCodec.WriteByte(buffer, offset, Url[i]);
        }
        offset = PrimitiveCodec.WriteByte(buffer, offset, UsernameLength);
        for (int i = 0; i < UsernameLength && i < 255; i++) {
            offset = PrimitiveCodec.WriteByte(buffer, offset, Username[i]);
        }
        offset = PrimitiveCodec.WriteByte(buffer, offset, PasswordLength);
        for (int i = 0; i < PasswordLength && i < 255; i++) {
            offset = PrimitiveCodec.WriteByte(buffer, offset, Password[i]);
        }
        offset = EnumCodec.WriteAPIMethod(buffer, offset, Method);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, BodyLength);
        offset = PrimitiveCodec.WriteByte(buffer, offset, BodyIsCompressed);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, BodyUncompressedLength);
        return offset;
    }
    public static ApiRequest FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }
    public static ApiRequest FromBytesAt(byte[] data, int offset) {
        ApiRequest result = new ApiRequest();
        result.Deserialize(data, offset);
        return result;
    }
    /// <summary>
    /// Fills the existing arrays in place rather than allocating, so they must already hold 8 and
    /// up to 255 bytes, as the default constructor arranges; bytes past each decoded length keep
    /// whatever the array held before.
    /// </summary>
    public int Deserialize(byte[] buffer, int offset) {
        for (int i = 0; i < 8; i++) {
            offset = PrimitiveCodec.ReadByte(buffer, offset, out requestId[i]);
        }
        offset = PrimitiveCodec.ReadByte(buffer, offset, out urlLength);
        // The length byte just read decides how many url bytes follow; a length of 3 reads three
        // bytes and leaves url[3] onward untouched.
        for (int i = 0; i < UrlLength && i < 255; i++) {
            offset = PrimitiveCodec.ReadByte(buffer, offset, out url[i]);
        }
        offset = PrimitiveCodec.ReadByte(buffer, offset, out usernameLength);
        for (int i = 0; i < UsernameLength && i < 255; i++) {
            offset = PrimitiveCodec.ReadByte(buffer, offset, out username[i]);
        }
        offset = PrimitiveCodec.ReadByte(buffer, offset, out passwordLength);
        for (int i = 0; i < PasswordLength && i < 255; i++) {
            offset = PrimitiveCodec.ReadByte(buffer, offset, out password[i]);
        }
        offset = EnumCodec.ReadAPIMethod(buffer, offset, out method);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out bodyLength);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out bodyIsCompressed);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out bodyUncompressedLength);
        return offset;
    }
    /// <summary>
    /// Adds the fixed fields to the three variable strings; with a url length of 10, a username
    /// length of 5 and a password length of 8 this gives 8+1+10+1+5+1+8+4+1+4 = 43 bytes plus
    /// whatever EnumCodec reports for the method.
    /// </summary>
    public int SerialLength() {
        int size = 0;
        size += 8;
        size++;
        // The Min matches the i < 255 bound in Serialize, so the computed size equals the number
        // of bytes written.
        size += (int)System.Math.Min((uint) UrlLength, 255);
        size++;
        size += (int)System.Math.Min((uint) UsernameLength, 255);
        size++;
        size += (int)System.Math.Min((uint) PasswordLength, 255);
        size += EnumCodec.APIMethodSize(Method);
        size += 4;
        size++;
        size += 4;
        return size;
    }
    /// <summary>
    /// Renders each byte array as a bracketed list of two-digit hex values and each integer as
    /// 0x-prefixed hex padded to its width (x2 for bytes, x8 for 32-bit values).
    /// </summary>
    public override string ToString() {
        string text = "{";
        text += "request_id: ";
        string idSeparator = "[";
        int idIndex;
        for (idIndex = 0; idIndex < 8; idIndex++) {
            text += idSeparator;
            text = text + "0x" + RequestId[idIndex].ToString("x2");
            idSeparator = ", ";
        }
        text += "]";
        text += ", ";
        text += "url_length: ";
        text = text + "0x" + UrlLength.ToString("x2");
        text += ", ";
        text += "url: ";
        string urlSeparator = "[";
        int urlIndex;
        for (urlIndex = 0; urlIndex < UrlLength; urlIndex++) {
            text += urlSeparator;
            text = text + "0x" + Url[urlIndex].ToString("x2");
            urlSeparator = ", ";
        }
        text += "]";
        text += ", ";
        text += "username_length: ";
        text = text + "0x" + UsernameLength.ToString("x2");
        text += ", ";
        text += "username: ";
        string usernameSeparator = "[";
        int usernameIndex;
        for (usernameIndex = 0; usernameIndex < UsernameLength; usernameIndex++) {
            text += usernameSeparator;
            text = text + "0x" + Username[usernameIndex].ToString("x2");
            usernameSeparator = ", ";
        }
        text += "]";
        text += ", ";
        text += "password_length: ";
        text = text + "0x" + PasswordLength.ToString("x2");
        text += ", ";
        text += "password: ";
        string passwordSeparator = "[";
        int passwordIndex;
        for (passwordIndex = 0; passwordIndex < PasswordLength; passwordIndex++) {
            text += passwordSeparator;
            text = text + "0x" + Password[passwordIndex].ToString("x2");
            passwordSeparator = ", ";
        }
        text += "]";
        text += ", ";
        text += "method: ";
        text += Method.ToString();
        text += ", ";
        text += "body_length: ";
        text = text + "0x" + BodyLength.ToString("x8");
        text += ", ";
        text += "body_is_compressed: ";
        text = text + "0x" + BodyIsCompressed.ToString("x2");
        text += ", ";
        text += "body_uncompressed_length: ";
        text = text + "0x" + BodyUncompressedLength.ToString("x8");
        text += "}\n";
        return text;
    }
}
