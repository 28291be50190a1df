/*
 * Encrypts and decrypts byte arrays with one shared RijndaelManaged setup, using its default block
 * size, CBC mode and PKCS7 padding. String helpers convert dash-separated hex or UTF-8 text to
 * Base64 and back. The encryptor and decryptor are built once in the static constructor from the
 * key and iv fields, and every call then shares them.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

public static class CipherUtil
{
    static byte[] key = new byte[32];
    static byte[] iv = new byte[] { 0xE3, 0xBA, 0xB7, 0x24, 0x3C, 0xDB, 0x81, 0xC5, 0x45, 0xCE, 0x3D, 0x37, 0xBC, 0x07, 0x0D, 0xA9 };

    static ICryptoTransform enc, dec;

    public static byte[] InitVector
    {
        private get { return iv; }
        set { iv = value; }
    }

    static CipherUtil()
    {
        RijndaelManaged alg = new RijndaelManaged();
        enc = alg.CreateEncryptor(key, iv);
        dec = alg.CreateDecryptor(key, iv);
    }

    static byte[] Encode(byte[] data, ICryptoTransform transform)
    {
        MemoryStream ms = new MemoryStream();
        // The output is read only after the CryptoStream is disposed, because disposal flushes the
        // final padded block; with PKCS7 a 3-byte input becomes 16 bytes of ciphertext.
        using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
        {
            cs.Write(data, 0, data.Length);
        }
        return ms.ToArray();
    }

    public static byte[] Encrypt(byte[] data)
    {
        return Encode(data, enc);
    }

    public static byte[] Decrypt(byte[] data)
    {
        return Encode(data, dec);
    }

    static internal string EncryptHexDashes(string input)
    {
        // Input such as "0A-ff-03" parses to three bytes; an empty string or a part that is not
        // hex makes byte.Parse throw FormatException.
        string[] data = input.Split('-');
        byte[] bytes = data.Select(p => byte.Parse(p, System.Globalization.NumberStyles.AllowHexSpecifier)).ToArray();
        byte[] result = Encrypt(bytes);
        string encoded = System.Convert.ToBase64String(result);
        return encoded;
    }
    static internal string EncryptText(string input)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(input);
        byte[] result = Encrypt(bytes);
        string encoded = System.Convert.ToBase64String(result);
        return encoded;

    }
    static internal string DecryptToHexDashes(string input)
    {
        byte[] bytes = Decrypt(Convert.FromBase64String(input));
        // Writes uppercase two-digit hex, so "0A-ff-03" comes back as "0A-FF-03".
        string result = string.Join("-", bytes.Select(p => p.ToString("X2")));

        return result;
    }

    static internal string DecryptText(string input)
    {
        byte[] data = Convert.FromBase64String(input);
        byte[] bytes = Decrypt(data);

        string result = System.Text.Encoding.UTF8.GetString(bytes);

        return result;
    }

}
