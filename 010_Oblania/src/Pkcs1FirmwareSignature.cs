/*
 * Encodes a signature record as a length-prefixed hash OID, with a one-byte length, followed by a
 * length-prefixed signature, with a 16-bit length. It implements IValueCodec, so FirmwareImage
 * creates it for the PKCS1 signature type and drives it through Deserialize, Serialize and
 * SerialLength. All three methods cap the OID at 255 bytes and the signature at 4096 bytes, so
 * lengths beyond the caps still round-trip with the capped number of bytes.
 */
using System;

public class Pkcs1FirmwareSignature : IValueCodec
{
    public const uint MaxHashOidLength = 255;

    public const uint MaxSignatureLength = 4096;
    
    private byte hashOidLength;
    private byte[] hashOid;
    private ushort signatureLength;
    private byte[] signature;
    
    
    public byte HashOidLength
    {
        get
        {
            return this.hashOidLength;
        }
        set
        {
            this.hashOidLength = value;
        }
    }
    

    public byte[] HashOid
    {
        get
        {
            return this.hashOid;
        }
        set
        {
            this.hashOid = value;
        }
    }
    

    public ushort SignatureLength
    {
        get
        {
            return this.signatureLength;
        }
        set
        {
            this.signatureLength = value;
        }
    }
    

    public byte[] Signature
    {
        get
        {
            return this.signature;
        }
        set
        {
            this.signature = value;
        }
    }
    

    public Pkcs1FirmwareSignature()
    {
        this.hashOid = new byte[255];
        // Buffers are sized to the caps so Deserialize can fill any accepted length in place.
        this.signature = new byte[4096];
    }


    /// <summary>
    /// Arrays are stored as given. Encoding reads the first min(length, cap) bytes of each, so they
    /// must be at least that long.
    /// </summary>
    public Pkcs1FirmwareSignature(byte hashOidLength, byte[] hashOid, ushort signatureLength, byte[] signature)
    {
        this.hashOidLength = hashOidLength;
        this.hashOid = hashOid;
        this.signatureLength = signatureLength;
        this.signature = signature;
    }

    
    public byte[] ToBytes()
    {
        byte[] field = new byte[this.SerialLength()];
        this.Serialize(field, 0);
        return field;
    }

    
    public int Serialize(byte[] buffer, int offset)
    {

        offset = PrimitiveCodec.WriteByte(buffer, offset, this.HashOidLength);
        // Because the length is a byte, it can never exceed 255, so this cap never shortens the
        // OID.
        for (int i = 0; (i < this.HashOidLength) && (i < 255); i++)
        {
            offset = PrimitiveCodec.WriteByte(buffer, offset, this.HashOid[i]);
        }
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.SignatureLength);
        // The signature length is 16-bit and can reach 65535, but at most 4096 bytes follow it. A
        // length of 5000 writes 5000 in the header and 4096 bytes of data.
        for (int i = 0; (i < this.SignatureLength) && (i < 4096); i++)
        {
            offset = PrimitiveCodec.WriteByte(buffer, offset, this.Signature[i]);
        }

        return offset;
    }

    
    public static Pkcs1FirmwareSignature Parse(byte[] data)
    {
        return Parse(data, 0);
    }

    
    public static Pkcs1FirmwareSignature Parse(byte[] data, int offset)
    {
        Pkcs1FirmwareSignature instance = new Pkcs1FirmwareSignature();
        instance.Deserialize(data, offset);
        return instance;
    }

    
    public int Deserialize(byte[] data, int offset)
    {

        offset = PrimitiveCodec.ReadByte(data, offset, out this.hashOidLength);
        for (int i = 0; (i < this.HashOidLength) && (i < 255); i++)
        {
            offset = PrimitiveCodec.ReadByte(data, offset, out this.hashOid[i]);
        }
        // The signature length follows the OID bytes directly, so its offset depends on the OID
        // length just read.
        offset = PrimitiveCodec.ReadUInt16(data, offset, out this.signatureLength);
        for (int i = 0; (i < this.SignatureLength) && (i < 4096); i++)
        {
            offset = PrimitiveCodec.ReadByte(data, offset, out this.signature[i]);
        }

        return offset;
    }

    
    public int SerialLength()
    {
        int length = 0;
        length += 1; // hashOIDLength
        length += ((int)(System.Math.Min(this.HashOidLength, MaxHashOidLength)*sizeof(byte))); // hashOID
        length += 2; // signatureLength
        // Example: an OID length of 9 and a signature length of 256 give 1 + 9 + 2 + 256 = 268
        // bytes.
        length += ((int)(System.Math.Min(this.SignatureLength, MaxSignatureLength)*sizeof(byte))); // signature

        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "hashOIDLength: ";
        text += "0x" + this.HashOidLength.ToString("x2");
        text += ", ";
        text += "hashOID: ";
        string separator = "[";
        for (int i = 0; i < this.HashOidLength; i++)
        {
            text += separator;
            text += "0x" + this.HashOid[i].ToString("x2");
            separator = ", ";
        }
        text += "]";
        text += ", ";
        text += "signatureLength: ";
        text += "0x" + this.SignatureLength.ToString("x4");
        text += ", ";
        text += "signature: ";
        string signatureSeparator = "[";
        for (int i = 0; i < this.SignatureLength; i++)
        {
            text += signatureSeparator;
            text += "0x" + this.Signature[i].ToString("x2");
            signatureSeparator = ", ";
        }
        text += "]";
        text += "}\n";
        return text;
    }
}
