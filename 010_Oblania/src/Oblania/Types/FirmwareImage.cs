/*
 * Models a firmware image header: a 16-bit magic number, two 32-bit lengths, an image format and a
 * signature type, followed by signature data whose layout depends on that type. Read decodes the
 * fixed fields first, then uses the signature type to choose which IValueCodec to create and
 * deserialize, so the type must precede the data on the wire. Write and GetSize use whatever
 * object SignatureData holds and do not consult SignatureType, so the two must be kept consistent
 * when set by hand. Three typed properties expose the signature data as its concrete class.
 */
namespace Oblania.Types;

public class FirmwareImage
{
    private ushort magicNumber;
    private uint kimgLength;
    private uint fwImageLength;
    private EnumCodec.TKimgFirmwareImageFormat fwImageType;
    private EnumCodec.TSecureFirmwareSignatureType signatureType;
    /// <summary>
    /// Holds one of the signature codecs; its own Serialize, Deserialize and SerialLength decide
    /// how many bytes follow the header.
    /// </summary>
    private IValueCodec signatureData;
    
    
    public ushort MagicNumber
    {
        get
        {
            return this.magicNumber;
        }
        set
        {
            this.magicNumber = value;
        }
    }
    
    
    public uint KimgLength
    {
        get
        {
            return this.kimgLength;
        }
        set
        {
            this.kimgLength = value;
        }
    }
    
    
    public uint FwImageLength
    {
        get
        {
            return this.fwImageLength;
        }
        set
        {
            this.fwImageLength = value;
        }
    }
    
    
    public EnumCodec.TKimgFirmwareImageFormat FwImageType
    {
        get
        {
            return this.fwImageType;
        }
        set
        {
            this.fwImageType = value;
        }
    }


    public EnumCodec.TSecureFirmwareSignatureType SignatureType
    {
        get
        {
            return this.signatureType;
        }
        set
        {
            this.signatureType = value;
        }
    }


    public IValueCodec SignatureData
    {
        get
        {
            return this.signatureData;
        }
        set
        {
            this.signatureData = value;
        }
    }

    /// <summary>
    /// Uses an as-cast, so it yields null whenever the held signature data is another type or
    /// absent; the two properties below behave the same way.
    /// </summary>
    public UnsignedFirmwareSignature UnsignedSignature
    {
        get
        {
            UnsignedFirmwareSignature newValue = (this.signatureData as UnsignedFirmwareSignature);
            return newValue;
        }
    }

    public Pkcs1FirmwareSignature Pkcs1Signature
    {
        get
        {
            Pkcs1FirmwareSignature newValue = (this.signatureData as Pkcs1FirmwareSignature);
            return newValue;
        }
    }

    public AuthenticodeFirmwareSignature AuthenticodeSignature
    {
        get
        {
            AuthenticodeFirmwareSignature newValue = (this.signatureData as AuthenticodeFirmwareSignature);
            return newValue;
        }
    }

    /// <summary>
    /// Fields stay at their defaults and SignatureData stays null until Read or the setters run.
    /// </summary>
    public FirmwareImage()
    {
    }


    public FirmwareImage(ushort magicNumber, uint kimgLength, uint fwImageLength, EnumCodec.TKimgFirmwareImageFormat fwImageType,
       EnumCodec.TSecureFirmwareSignatureType signatureType, IValueCodec signatureData)
    {
        this.magicNumber = magicNumber;
        this.kimgLength = kimgLength;
        this.fwImageLength = fwImageLength;
        this.fwImageType = fwImageType;
        this.signatureType = signatureType;
        this.signatureData = signatureData;
    }

    
    public byte[] ToBytes()
    {
        byte[] field = new byte[this.GetSize()];
        this.Write(field, 0);
        return field;
    }

    
    public int Write(byte[] buffer, int offset)
    {

        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.MagicNumber);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, this.KimgLength);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, this.FwImageLength);
        offset = EnumCodec.WriteKimgFirmwareImageFormat(buffer, offset, this.FwImageType);
        offset = EnumCodec.WriteSecureFirmwareSignatureType(buffer, offset, this.SignatureType);
        // SignatureData must be non-null here; its Serialize advances the offset by its own
        // length.
        offset = this.SignatureData.Serialize(buffer, offset);

        return offset;
    }

    
    public static FirmwareImage Parse(byte[] data)
    {
        return Parse(data, 0);
    }

    
    public static FirmwareImage Parse(byte[] data, int offset)
    {
        FirmwareImage instance = new FirmwareImage();
        instance.Read(data, offset);
        return instance;
    }

    
    public int Read(byte[] data, int offset)
    {

        offset = PrimitiveCodec.ReadUInt16(data, offset, out this.magicNumber);
        offset = PrimitiveCodec.ReadUInt32(data, offset, out this.kimgLength);
        offset = PrimitiveCodec.ReadUInt32(data, offset, out this.fwImageLength);
        offset = EnumCodec.ReadKimgFirmwareImageFormat(data, offset, out this.fwImageType);
        offset = EnumCodec.ReadSecureFirmwareSignatureType(data, offset, out this.signatureType);
        switch (SignatureType)
        {
            // Each case creates a fresh codec, so Deserialize fills newly allocated arrays. The
            // Authenticode case always consumes 8096 bytes and the unsigned case 1 byte.
            case EnumCodec.TSecureFirmwareSignatureType.kSecureFirmwareSignatureType_Unsigned:
                this.SignatureData = new UnsignedFirmwareSignature();
                offset = this.SignatureData.Deserialize(data, offset);
                break;
            case EnumCodec.TSecureFirmwareSignatureType.kSecureFirmwareSignatureType_PKCS1_v1_5:
                this.SignatureData = new Pkcs1FirmwareSignature();
                offset = this.SignatureData.Deserialize(data, offset);
                break;
            case EnumCodec.TSecureFirmwareSignatureType.kSecureFirmwareSignatureType_Authenticode:
                this.SignatureData = new AuthenticodeFirmwareSignature();
                offset = this.SignatureData.Deserialize(data, offset);
                break;
        }

        // For a signature type outside the three cases, no signature bytes are consumed and
        // SignatureData keeps its earlier value, which is null on an instance from Parse.
        return offset;
    }

    
    public int GetSize()
    {
        int length = 0;
        length += 2; // magicNumber
        length += 4; // kimgLength
        length += 4; // fwImageLength
        length += EnumCodec.SizeOfKimgFirmwareImageFormat(this.FwImageType); // fwImageType
        length += EnumCodec.SizeOfSecureFirmwareSignatureType(this.SignatureType); // signatureType
        // Example: with unsigned signature data this is 2 + 4 + 4 + both enum sizes + 1.
        length += this.SignatureData.SerialLength();

        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "magicNumber: ";
        text += "0x" + this.MagicNumber.ToString("x4");
        text += ", ";
        text += "kimgLength: ";
        text += "0x" + this.KimgLength.ToString("x8");
        text += ", ";
        text += "fwImageLength: ";
        text += "0x" + this.FwImageLength.ToString("x8");
        text += ", ";
        text += "fwImageType: ";
        text += this.FwImageType.ToString();
        text += ", ";
        text += "signatureType: ";
        text += this.SignatureType.ToString();
        text += ", ";
        text += "FirmwareSignatureData: ";
        // Each signature codec's ToString ends with its own newline, so the closing brace lands on
        // the next line.
        text += this.SignatureData.ToString();
        text += "}\n";
        return text;
    }
}
